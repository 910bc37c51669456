/*
 * Computes the sloped (lateral) surface area of a right circular cone from its base radius and
 * height, without the base. The slant height is found through a double square root; everything
 * else stays in decimal.
 */
namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Geometrical
{
    #region $Using Directives$

    using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Attributes;
    using System;
    using System.ComponentModel;

    using static System.Math;

    #endregion $Using Directives$

    public static class ConeSlopeAreaFunction
    {
        #region Methods

        [Description("Returns the surface area of the sloped face of a cone")]
        [FunctionAvailableInDirectCostSchedule]
        [FunctionAvailableInCostEstimate]
        [FunctionAvailableInMetricsCalculationSheet]
        [FunctionAvailableInResourceCalculationSheet]
        [FunctionAvailableInOverheadCostSchedule]
        [FunctionAvailableInTakeOff]
        public static decimal? Function([Description("The base radius of the cone")] decimal? radius,
            [Description("The height of the cone")] decimal? height)
        {
            if (!radius.HasValue) throw new ArgumentNullException("radius");
            if (!height.HasValue) throw new ArgumentNullException("height");
            // Zero is accepted for both inputs. A zero height leaves √(r²) = r, giving pi·r², the
            // area of a flat disc.
            if (radius < 0) throw new ArgumentException("Radius must be greater than or equal to 0.", "radius");
            if (height < 0) throw new ArgumentException("Height be greater than or equal to 0.", "height");

            // Evaluates pi·r·√(r² + h²), where the square root is the slant height. For r = 3 and
            // h = 4 the slant is 5, giving 3.14159265358979·3·5 = 47.12388980384685.
            return (3.14159265358979m * radius) * (decimal)Sqrt((double)(radius * radius + height * height));
        }

        #endregion Methods
    }
}
