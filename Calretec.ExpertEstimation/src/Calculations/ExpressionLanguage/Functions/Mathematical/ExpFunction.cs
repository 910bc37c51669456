/*
 * Returns e raised to a nullable decimal power and throws ArgumentNullException when the value is
 * missing.
 */
using System;
using System.ComponentModel;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Attributes;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Mathematical
{
    public static class ExpFunction
    {
        [Description("Returns the exponential growth of a value")]
        [FunctionAvailableInDirectCostSchedule]
        [FunctionAvailableInCostEstimate]
        [FunctionAvailableInMetricsCalculationSheet]
        [FunctionAvailableInResourceCalculationSheet]
        [FunctionAvailableInOverheadCostSchedule]
        [FunctionAvailableInTakeOff]
        public static decimal? Function([Description("The number to find the exponential growth of")] decimal? value)
        {
            if (!value.HasValue)
            {
                throw new ArgumentNullException(nameof(value));
            }

            // The exponent is applied in double. Results beyond decimal's range, from inputs above
            // roughly 66.5, throw OverflowException on the cast, while large negative inputs give
            // results too small for decimal and come back as 0.
            return (decimal)Math.Exp((double)value.Value);
        }
    }
}
