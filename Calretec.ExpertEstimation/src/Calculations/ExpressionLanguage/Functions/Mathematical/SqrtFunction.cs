/*
 * Returns the square root of a nullable decimal and throws ArgumentNullException when the value is
 * missing.
 */
using System;
using System.ComponentModel;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Attributes;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Mathematical
{
    public static class SqrtFunction
    {
        [Description("Returns the square root of a specified value")]
        [FunctionAvailableInDirectCostSchedule]
        [FunctionAvailableInCostEstimate]
        [FunctionAvailableInMetricsCalculationSheet]
        [FunctionAvailableInResourceCalculationSheet]
        [FunctionAvailableInOverheadCostSchedule]
        [FunctionAvailableInTakeOff]
        public static decimal? Function([Description("The value to find the square root of")] decimal? value)
        {
            if (!value.HasValue)
            {
                throw new ArgumentNullException(nameof(value));
            }

            // Math.Sqrt returns NaN for a negative value, and the cast to decimal then throws
            // OverflowException. Only zero and positive inputs produce a result; for example, 9
            // gives 3.
            return (decimal) Math.Sqrt((double) value.Value);
        }
    }
}
