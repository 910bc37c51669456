/*
 * Computes the area of a circular sector from its radius and an angle in degrees. The values are
 * converted to double for Math.PI and back to decimal for the result.
 */
namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Geometrical
{
    #region $Using Directives$

    using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Attributes;
    using System;
    using System.ComponentModel;

    using static System.Math;

    #endregion $Using Directives$

    public static class CirSectAreaFunction
    {
        #region Methods

        [Description("Returns the area of a sector in a circle")]
        [FunctionAvailableInDirectCostSchedule]
        [FunctionAvailableInCostEstimate]
        [FunctionAvailableInMetricsCalculationSheet]
        [FunctionAvailableInResourceCalculationSheet]
        [FunctionAvailableInOverheadCostSchedule]
        [FunctionAvailableInTakeOff]
        public static decimal? Function([Description("The radius of the circle")] decimal? radius,
            [Description("The angle of the sector")] decimal? angle)
        {
            if (!radius.HasValue) throw new ArgumentNullException("radius");
            if (!angle.HasValue) throw new ArgumentNullException("angle");
            // Only the radius is range-checked. The angle is used as given, so a negative angle
            // produces a negative area.
            if (radius < 0) throw new ArgumentException("Radius must be greater than or equal to 0.", "radius");

            // Degrees become radians through angle·PI/180, and the area is ½·θ·r². A radius of 2
            // and an angle of 90 give 0.5·(π/2)·4 = π ≈ 3.14159.
            return (decimal)(0.5 * ((double)angle.Value * PI / 180) * Pow((double)radius.Value, 2));
        }

        #endregion Methods
    }
}
