/*
 * Returns the sine of a nullable decimal angle and throws ArgumentNullException when the angle is
 * missing.
 */
using System;
using System.ComponentModel;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Attributes;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Mathematical
{
    public static class SinFunction
    {
        [Description("Returns the sine of a specified value")]
        [FunctionAvailableInDirectCostSchedule]
        [FunctionAvailableInCostEstimate]
        [FunctionAvailableInMetricsCalculationSheet]
        [FunctionAvailableInResourceCalculationSheet]
        [FunctionAvailableInOverheadCostSchedule]
        [FunctionAvailableInTakeOff]
        public static decimal? Function([Description("The value to find the sine of")] decimal? angle)
        {
            if (!angle.HasValue)
            {
                throw new ArgumentNullException(nameof(angle));
            }

            // The angle passes through ToRadians first because Math.Sin takes radians. The result
            // is cast back from double, which limits it to double precision.
            return (decimal) Math.Sin((double) angle.Value.ToRadians());
        }
    }
}
