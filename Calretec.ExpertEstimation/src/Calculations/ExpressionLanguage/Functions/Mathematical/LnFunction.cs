/*
 * Returns the natural logarithm of a nullable decimal and throws ArgumentNullException when the
 * value is missing.
 */
using System;
using System.ComponentModel;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Attributes;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Mathematical
{
    public static class LnFunction
    {
        [Description("Returns the natural log of a specified value")]
        [FunctionAvailableInDirectCostSchedule]
        [FunctionAvailableInCostEstimate]
        [FunctionAvailableInMetricsCalculationSheet]
        [FunctionAvailableInResourceCalculationSheet]
        [FunctionAvailableInOverheadCostSchedule]
        [FunctionAvailableInTakeOff]
        public static decimal? Function([Description("The value to find the natural log of")] decimal? value)
        {
            if (!value.HasValue)
            {
                throw new ArgumentNullException(nameof(value));
            }

            // Math.Log gives negative infinity for 0 and NaN for a negative input, and casting
            // either to decimal throws OverflowException. Only positive inputs return a result;
            // for example, 1 gives 0.
            return (decimal) Math.Log((double) value.Value);
        }
    }
}
