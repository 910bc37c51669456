/*
 * Computes what remains of a circle after removing the segment beyond a chord at a given distance
 * from the centre. It subtracts CirSegAreaFunction's result from CirAreaFunction's result for the
 * same radius. Inputs are validated here before either helper runs, and the two helper results are
 * compared before the subtraction.
 */
namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Geometrical
{
    #region $Using Directives$

    using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Attributes;
    using System;
    using System.ComponentModel;

    using static System.Math;

    #endregion $Using Directives$

    public static class CirSegAreaRemFunction
    {
        #region Methods

        [Description("Returns the remaining area of a segment of a circle")]
        [FunctionAvailableInDirectCostSchedule]
        [FunctionAvailableInCostEstimate]
        [FunctionAvailableInMetricsCalculationSheet]
        [FunctionAvailableInResourceCalculationSheet]
        [FunctionAvailableInOverheadCostSchedule]
        [FunctionAvailableInTakeOff]
        public static decimal? Function([Description("The radius of the circle")] decimal? radius,
            [Description("The distance from the secant to the centre of the circle, which must be smaller than the radius")] decimal? distance)
        {
            if (!radius.HasValue) throw new ArgumentNullException("radius");
            if (!distance.HasValue) throw new ArgumentNullException("distance");
            // Rejecting a zero radius here keeps the segment calculation from dividing by zero in
            // its asin step.
            if (radius <= 0) throw new ArgumentException("Radius of circle must be greater than 0.", "radius");
            if (distance > radius) throw new ArgumentException("The distance to the secant must exist within the radius of the circle.", "distance");

            // The sign of the distance is dropped, so -1 and 1 describe the same segment.
            var a = Abs((decimal)distance);
            var b = CirSegAreaFunction.Function(radius, a);
            var c = CirAreaFunction.Function(radius);
            // Stops the subtraction from returning a negative remainder. The failure is raised as
            // CalculationException rather than as an argument exception.
            if (b > c) throw new CalculationException("The section of a formula should not result to an amount greater than the circle's area.");

            // With both helper results present, the lifted subtraction returns a non-null decimal.
            return c - b;
        }

        #endregion Methods
    }
}
