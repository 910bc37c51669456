/*
 * Returns the cosine of a nullable decimal angle and throws ArgumentNullException when the angle
 * is missing.
 */
using System;
using System.ComponentModel;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Attributes;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Mathematical
{
    public static class CosFunction
    {
        [Description("Returns the cosine of a specified value")]
        [FunctionAvailableInDirectCostSchedule]
        [FunctionAvailableInCostEstimate]
        [FunctionAvailableInMetricsCalculationSheet]
        [FunctionAvailableInResourceCalculationSheet]
        [FunctionAvailableInOverheadCostSchedule]
        [FunctionAvailableInTakeOff]
        public static decimal? Function([Description("The value to find the cosine of")] decimal? angle)
        {
            if (!angle.HasValue)
            {
                throw new ArgumentNullException(nameof(angle));
            }

            // The angle goes through the ToRadians extension first because Math.Cos works in
            // radians. The double result is cast back to decimal, which limits it to double
            // precision.
            return (decimal)Math.Cos((double)angle.Value.ToRadians());
        }
    }
}
