using System;
using System.ComponentModel;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Attributes;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Geometrical
{
    // ReSharper disable once UnusedMember.Global
    // ReSharper disable once ClassNeverInstantiated.Global
    [FunctionAlias("TriAreaH")]
    public static class TriangleAreaHeightFunction
    {
        /// <summary>
        ///     Returns the area of a triangle based on the height and base length
        /// </summary>
        /// <param name="lengthA">The base of the triangle</param>
        /// <param name="lengthB">The height of the triangle</param>
        /// <returns>
        ///     The area of a triangle based on the height and base length.
        /// </returns>
        // ReSharper disable once UnusedMember.Global
        [Description("Returns the area of a triangle based on the height and the base")]
        [FunctionAvailableInDirectCostSchedule]
        [FunctionAvailableInCostEstimate]
        [FunctionAvailableInMetricsCalculationSheet]
        [FunctionAvailableInResourceCalculationSheet]
        [FunctionAvailableInOverheadCostSchedule]
        [FunctionAvailableInTakeOff]
        public static decimal? Function(
            [Description("The base of the triangle")] decimal? lengthA,
            [Description("The height of the triangle")] decimal? lengthB)
        {
            const int divisor = 2;

            // Zero or negative base or height is rejected, so a degenerate triangle with zero area
            // can never be computed here.
            if (!lengthA.HasValue || lengthA <= 0)
            {
                throw new ArgumentException("Length A must be greater than 0.", nameof(lengthA));
            }

            if (!lengthB.HasValue || lengthB <= 0)
            {
                throw new ArgumentException("Length B must be greater than 0.", nameof(lengthB));
            }

            // Base times height, halved next: base 6 and height 4 give 24, then 12.
            var baseTimesHeight = lengthA * lengthB;
            var decimalDivisor = (decimal)divisor;
            return baseTimesHeight / decimalDivisor;
        }
    }
}
