/*
 * Returns the tangent of a nullable decimal angle. It rejects a missing angle, and any angle whose
 * tangent is undefined, before converting the angle with ToRadians.
 */
using System;
using System.ComponentModel;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Attributes;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Mathematical
{
    public static class TanFunction
    {
        [Description("Returns the tangent of a specified value")]
        [FunctionAvailableInDirectCostSchedule]
        [FunctionAvailableInCostEstimate]
        [FunctionAvailableInMetricsCalculationSheet]
        [FunctionAvailableInResourceCalculationSheet]
        [FunctionAvailableInOverheadCostSchedule]
        [FunctionAvailableInTakeOff]
        public static decimal? Function([Description("The value to find the tangent of")] decimal? angle)
        {
            if (!angle.HasValue)
            {
                throw new ArgumentNullException(nameof(angle));
            }

            // Taking the absolute value first lets one test cover both signs: 90, 270, -90 and
            // -270 all leave 90 after % 180 and throw, while 180 leaves 0 and passes. The test
            // applies to the raw angle, before ToRadians.
            if (Math.Abs(angle.Value) % 180 == 90)
            {
                throw new ArgumentException("Angle would result in an infinite result", nameof(angle));
            }

            return (decimal) Math.Tan((double) angle.Value.ToRadians());
        }
    }
}
