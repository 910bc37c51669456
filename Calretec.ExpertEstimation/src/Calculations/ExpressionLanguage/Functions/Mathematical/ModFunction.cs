/*
 * Returns the remainder of dividing one nullable decimal by another and throws
 * ArgumentNullException when either operand is missing.
 */
using System;
using System.ComponentModel;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Attributes;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Mathematical
{
    public static class ModFunction
    {
        [Description("Returns the remainder after dividing the first operand by the second operand")]
        [FunctionAvailableInDirectCostSchedule]
        [FunctionAvailableInCostEstimate]
        [FunctionAvailableInMetricsCalculationSheet]
        [FunctionAvailableInResourceCalculationSheet]
        [FunctionAvailableInOverheadCostSchedule]
        [FunctionAvailableInTakeOff]
        public static decimal? Function([Description("The dividend")] decimal? dividend, [Description("The divisor")] decimal? divisor)
        {
            if (!dividend.HasValue)
            {
                throw new ArgumentNullException(nameof(dividend));
            }

            if (!divisor.HasValue)
            {
                throw new ArgumentNullException(nameof(divisor));
            }

            // Decimal remainder keeps the sign of the dividend, so -7 % 3 is -1 and 7 % -3 is 1. A
            // zero divisor throws DivideByZeroException.
            return dividend % divisor;
        }
    }
}
