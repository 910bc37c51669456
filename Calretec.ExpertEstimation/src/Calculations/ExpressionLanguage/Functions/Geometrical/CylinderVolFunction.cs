/*
 * Computes a cylinder's volume from its radius and height in decimal; the class carries the CylVol
 * alias attribute. Unlike most of the neighbouring functions, it rejects zero as well as negative
 * dimensions.
 */
namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Geometrical
{
    #region $Using Directives$

    using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Attributes;
    using System;
    using System.ComponentModel;

    using static System.Math;

    #endregion $Using Directives$

    [FunctionAlias("CylVol")]
    public static class CylinderVolFunction
    {
        #region Methods

        [Description("Returns the volume of a cylinder")]
        [FunctionAvailableInDirectCostSchedule]
        [FunctionAvailableInCostEstimate]
        [FunctionAvailableInMetricsCalculationSheet]
        [FunctionAvailableInResourceCalculationSheet]
        [FunctionAvailableInOverheadCostSchedule]
        [FunctionAvailableInTakeOff]
        public static decimal? Function([Description("The radius of the cylinder")] decimal? radius,
            [Description("The height of the cylinder")] decimal? height)
        {
            // A null radius fails the same test as a non-positive one, so it throws
            // ArgumentException rather than ArgumentNullException.
            if (radius == null || radius <= 0) throw new ArgumentException("Radius must be greater than 0.", "radius");
            if (height == null || height <= 0) throw new ArgumentException("Height must be greater than 0.", "height");

            // Evaluates pi·h·r². For r = 2 and h = 3 this is 3.14159265358979·3·4 =
            // 37.69911184307748.
            return 3.14159265358979m * height * (radius * radius);
        }

        #endregion Methods
    }
}
