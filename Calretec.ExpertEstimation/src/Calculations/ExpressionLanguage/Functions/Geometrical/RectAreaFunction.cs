/*
 * Returns the area of a rectangle as the decimal product of its length and width, after checking
 * that both are present and non-negative.
 */
namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Geometrical
{
    #region $Using Directives$

    using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Attributes;
    using System;
    using System.ComponentModel;

    using static System.Math;

    #endregion $Using Directives$

    public static class RectAreaFunction
    {
        #region Methods

        [Description("Returns the area of a rectangle")]
        [FunctionAvailableInDirectCostSchedule]
        [FunctionAvailableInCostEstimate]
        [FunctionAvailableInMetricsCalculationSheet]
        [FunctionAvailableInResourceCalculationSheet]
        [FunctionAvailableInOverheadCostSchedule]
        [FunctionAvailableInTakeOff]
        public static decimal? Function([Description("The length of the rectangle")] decimal? length,
            [Description("The width of the rectangle")] decimal? width)
        {
            if (!length.HasValue) throw new ArgumentNullException("length");
            if (!width.HasValue) throw new ArgumentNullException("width");
            // Zero is allowed for either side, and such a degenerate rectangle returns 0.
            if (length < 0) throw new ArgumentException("Length must be greater than or equal to 0.", "length");
            if (width < 0) throw new ArgumentException("Width must be greater than or equal to 0.", "width");

            // Plain decimal multiplication: 3 by 4 gives 12. A product beyond decimal's range
            // throws OverflowException.
            return length * width;
        }

        #endregion Methods
    }
}
