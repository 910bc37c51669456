/*
 * Returns the hypotenuse of a right triangle from its two legs using Pythagoras, computed in
 * double and cast back to decimal.
 */
namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Geometrical
{
    #region $Using Directives$

    using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Attributes;
    using System;
    using System.ComponentModel;

    using static System.Math;

    #endregion $Using Directives$

    public static class HRectFunction
    {
        #region Methods

        [Description("Returns the length of the hypotenuse of a triangle")]
        [FunctionAvailableInDirectCostSchedule]
        [FunctionAvailableInCostEstimate]
        [FunctionAvailableInMetricsCalculationSheet]
        [FunctionAvailableInResourceCalculationSheet]
        [FunctionAvailableInOverheadCostSchedule]
        [FunctionAvailableInTakeOff]
        public static decimal? Function([Description("The length of the triangle")] decimal? length,
            [Description("The height of the triangle")] decimal? height)
        {
            if (!length.HasValue) throw new ArgumentNullException("length");
            // Signs are not checked. Squaring makes a negative leg behave like its absolute value,
            // so -3 and 4 still give 5.
            if (!height.HasValue) throw new ArgumentNullException("height");

            double lengthValue = (double)length.Value;
            double heightValue = (double)height.Value;

            // Evaluates √(l² + h²); legs of 3 and 4 give √25 = 5. The round trip through double
            // limits the result to about 15 to 17 significant digits.
            return (decimal)Sqrt(lengthValue * lengthValue + heightValue * heightValue);
        }

        #endregion Methods
    }
}
