/*
 * Computes the volume of a circular cone frustum from its lower radius, upper radius and height,
 * all as decimal values. The class exposes a single static Function method, whose attributes mark
 * the calculation contexts it is available in. All three inputs must be present and non-negative,
 * and the result is then worked out entirely in decimal arithmetic.
 */
namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Geometrical
{
    #region $Using Directives$

    using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Attributes;
    using System;
    using System.ComponentModel;

    using static System.Math;

    #endregion $Using Directives$

    public static class CirFrustumVolFunction
    {
        #region Methods

        [Description("Returns the volume of a cone frustum")]
        [FunctionAvailableInDirectCostSchedule]
        [FunctionAvailableInCostEstimate]
        [FunctionAvailableInMetricsCalculationSheet]
        [FunctionAvailableInResourceCalculationSheet]
        [FunctionAvailableInOverheadCostSchedule]
        [FunctionAvailableInTakeOff]
        public static decimal? Function([Description("The lower radius of the cone")] decimal? lowerRadius,
            [Description("The upper radius of the cone")] decimal? upperRadius,
            [Description("The height of the frustum")] decimal? height)
        {
            // Every argument is checked for a value first, so the lifted decimal? arithmetic in
            // the return statement never yields null.
            if (!lowerRadius.HasValue) throw new ArgumentNullException("lowerRadius");
            if (!upperRadius.HasValue) throw new ArgumentNullException("upperRadius");
            if (!height.HasValue) throw new ArgumentNullException("height");
            // Zero is accepted for each dimension: a zero height gives a volume of 0.
            if (lowerRadius < 0) throw new ArgumentException("Lower radius must be greater than or equal to 0.", "lowerRadius");
            if (upperRadius < 0) throw new ArgumentException("Upper radius must be greater than or equal to 0.", "upperRadius");
            if (height < 0) throw new ArgumentException("Height must be greater than or equal to 0.", "height");

            // Evaluates pi·h/3·(R² + R·r + r²), with pi written out to 14 decimals and evaluated
            // left to right. For R = 2, r = 1 and h = 3 this is 3.14159265358979·3/3·7 =
            // 21.99114857512853. Equal radii reduce it to a cylinder, and a zero upper radius
            // reduces it to a cone.
            return 3.14159265358979m * height / 3 * (lowerRadius * lowerRadius + (lowerRadius * upperRadius) + (upperRadius * upperRadius));
        }

        #endregion Methods
    }
}
