/*
 * Computes the area of a circular segment cut off by a chord lying a given distance from the
 * centre. The chord length is derived from the radius and distance, then turned into the central
 * angle. The formula ½·r²·(θ − sin θ) gives the area, computed in double before the final cast to
 * decimal.
 */
namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Geometrical
{
    #region $Using Directives$

    using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Attributes;
    using System;
    using System.ComponentModel;

    using static System.Math;

    #endregion $Using Directives$

    public static class CirSegAreaFunction
    {
        #region Methods

        [Description("Returns the area of a segment of a circle")]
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
            // The distance comparison runs before the radius sign check. A radius smaller than the
            // distance is therefore reported against the distance argument.
            if (distance > radius) throw new ArgumentException("The distance from the secant to the centre of the circle must be smaller than the radius of the circle.", "distance");
            if (radius < 0) throw new ArgumentException("Radius must be greater than or equal to 0.", "radius");

            // Chord length is 2·√(r² − d²); for r = 2 and d = 0 this is 4, the diameter.
            double a = 2 * Sqrt(Pow((double)radius.Value, 2) - Pow((double)distance.Value, 2));
            // Central angle θ = 2·asin(half chord / r). With the values above, asin(1) = π/2, so θ
            // = π.
            double b = 2 * Asin(a / (2 * (double)radius.Value));

            // For r = 2 and d = 0 this is 0.5·4·(π − sin π) = 2π ≈ 6.283, half of the circle.
            return (decimal)(0.5 * Pow((double)radius.Value, 2) * (b - Sin(b)));
        }

        #endregion Methods
    }
}
