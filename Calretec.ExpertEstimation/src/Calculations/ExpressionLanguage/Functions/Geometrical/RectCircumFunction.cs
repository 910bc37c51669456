/*
 * Returns the perimeter of a rectangle from its length and width in decimal, after checking that
 * both are present and non-negative.
 */
namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Geometrical
{
    #region $Using Directives$

    using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Attributes;
    using System;
    using System.ComponentModel;

    using static System.Math;

    #endregion $Using Directives$

    public static class RectCircumFunction
    {
        #region Methods

        [Description("Returns the circumference of a rectangle")]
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
            if (length < 0) throw new ArgumentException("Length must be greater than or equal to 0.", "length");
            // A zero side is allowed. Length 0 and width 5 give 10, the perimeter of a flattened
            // rectangle.
            if (width < 0) throw new ArgumentException("Width must be greater than or equal to 0.", "width");

            // Evaluates 2·w + 2·l, with the int literal 2 converted to decimal. Length 3 and width
            // 4 give 6 + 8 = 14.
            return 2 * width + 2 * length;
        }

        #endregion Methods
    }
}
