/*
 * Computes the surface area of a sphere from its radius using decimal arithmetic.
 */
namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Geometrical
{
    #region $Using Directives$

    using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Attributes;
    using System;
    using System.ComponentModel;

    using static System.Math;

    #endregion $Using Directives$

    public static class SphereAreaFunction
    {
        #region Methods

        [Description("Returns the surface area of a sphere")]
        [FunctionAvailableInDirectCostSchedule]
        [FunctionAvailableInCostEstimate]
        [FunctionAvailableInMetricsCalculationSheet]
        [FunctionAvailableInResourceCalculationSheet]
        [FunctionAvailableInOverheadCostSchedule]
        [FunctionAvailableInTakeOff]
        public static decimal? Function([Description("The radius of the sphere")] decimal? radius)
        {
            if (!radius.HasValue) throw new ArgumentNullException("radius");
            // A zero radius is allowed and yields 0.
            if (radius < 0) throw new ArgumentException("Radius must be greater than or equal to 0.", "radius");

            // The constant equals 4·3.14159265358979, so this is 4·pi·r². A radius of 2 gives
            // 12.56637061435916·4 = 50.26548245743664.
            return 12.56637061435916m * (radius * radius);
        }

        #endregion Methods
    }
}
