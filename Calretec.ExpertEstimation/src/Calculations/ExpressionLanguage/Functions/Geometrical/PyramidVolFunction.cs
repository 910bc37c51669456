/*
 * Computes the volume of a pyramid as one third of the base area times the height. Because it
 * takes the base area directly, any base shape works. Decimal arithmetic is used throughout once
 * both inputs are confirmed present and non-negative.
 */
namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Geometrical
{
    #region $Using Directives$

    using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Attributes;
    using System;
    using System.ComponentModel;

    using static System.Math;

    #endregion $Using Directives$

    public static class PyramidVolFunction
    {
        #region Methods

        [Description("Returns the volume of a pyramid")]
        [FunctionAvailableInDirectCostSchedule]
        [FunctionAvailableInCostEstimate]
        [FunctionAvailableInMetricsCalculationSheet]
        [FunctionAvailableInResourceCalculationSheet]
        [FunctionAvailableInOverheadCostSchedule]
        [FunctionAvailableInTakeOff]
        public static decimal? Function([Description("The area of the pyramid's base")] decimal? baseArea,
            [Description("The height of the pyramid")] decimal? height)
        {
            if (!baseArea.HasValue) throw new ArgumentNullException("baseArea");
            if (!height.HasValue) throw new ArgumentNullException("height");
            if (baseArea < 0) throw new ArgumentException("Base area must be greater than or equal to 0.", "baseArea");
            if (height < 0) throw new ArgumentException("Height must be greater than or equal to 0.", "height");

            // The literal is rounded to decimal's 28 places, and the multiplication runs left to
            // right. A base of 6 and a height of 2 therefore give 3.9999999999999999999999999996
            // rather than exactly 4.
            return 0.333333333333333333333333333333m * baseArea * height;
        }

        #endregion Methods
    }
}
