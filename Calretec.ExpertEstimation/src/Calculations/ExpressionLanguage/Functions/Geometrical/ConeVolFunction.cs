/*
 * Computes a cone's volume from its radius and height in decimal, after checking that both inputs
 * are present and non-negative.
 */
namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Geometrical
{
    #region $Using Directives$

    using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Attributes;
    using System;
    using System.ComponentModel;

    using static System.Math;

    #endregion $Using Directives$

    public static class ConeVolFunction
    {
        #region Methods

        [Description("Returns the volume of a cone")]
        [FunctionAvailableInDirectCostSchedule]
        [FunctionAvailableInCostEstimate]
        [FunctionAvailableInMetricsCalculationSheet]
        [FunctionAvailableInResourceCalculationSheet]
        [FunctionAvailableInOverheadCostSchedule]
        [FunctionAvailableInTakeOff]
        public static decimal? Function([Description("The radius of the cone")] decimal? radius,
            [Description("The height of the cone")] decimal? height)
        {
            if (!radius.HasValue) throw new ArgumentNullException("radius");
            if (!height.HasValue) throw new ArgumentNullException("height");
            if (radius < 0) throw new ArgumentException("Radius must be greater than or equal to 0.", "radius");
            if (height < 0) throw new ArgumentException("Height be greater than or equal to 0.", "height");

            // The constant equals 3.14159265358979/3, so one multiplication gives pi·r²·h/3. For r
            // = 3 and h = 1 the result is 1.0471975511965966666666666666·9 ≈ 9.42478.
            return 1.0471975511965966666666666666m * (radius * radius) * height;
        }

        #endregion Methods
    }
}
