using System;
using System.ComponentModel;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Attributes;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Geometrical
{
    [FunctionAlias("TriAreaS")]
    // ReSharper disable once UnusedMember.Global
    // ReSharper disable once ClassNeverInstantiated.Global
    public static class TriangleAreaSidesFunction
    {
        /// <summary>
        ///     Returns the area of a triangle based on the sides length
        /// </summary>
        /// <param name="lengthA">The length of the first side</param>
        /// <param name="lengthB">The length of the second side</param>
        /// <param name="lengthC">The length of the third side</param>
        /// <returns>The area of a triangle based on the sides length.</returns>
        // ReSharper disable once UnusedMember.Global
        [Description("Returns the area of a triangle based on the sides length")]
        [FunctionAvailableInDirectCostSchedule]
        [FunctionAvailableInCostEstimate]
        [FunctionAvailableInMetricsCalculationSheet]
        [FunctionAvailableInResourceCalculationSheet]
        [FunctionAvailableInOverheadCostSchedule]
        [FunctionAvailableInTakeOff]
        public static decimal? Function(
            [Description("The length of the first side")] decimal? lengthA,
            [Description("The length of the second side")] decimal? lengthB,
            [Description("The length of the third side")] decimal? lengthC)
        {
            const int divisor = 2;

            if (!lengthA.HasValue || lengthA <= 0)
            {
                throw new ArgumentException("Length A must be greater than 0.", nameof(lengthA));
            }

            if (!lengthB.HasValue || lengthB <= 0)
            {
                throw new ArgumentException("Length B must be greater than 0.", nameof(lengthB));
            }

            if (!lengthC.HasValue || lengthC <= 0)
            {
                throw new ArgumentException("Length C must be greater than 0.", nameof(lengthC));
            }

            // Strict triangle inequality: sides whose two shorter lengths sum exactly to the third
            // are rejected, so the product below is never negative for valid input.
            if (lengthA + lengthB <= lengthC || lengthA + lengthC <= lengthB || lengthB + lengthC <= lengthA)
            {
                throw new ArgumentException("The provided sides do not form a valid triangle.");
            }

            // Heron's formula. p is the semi-perimeter: sides 3, 4, 5 give p = 6 and a product of
            // 6 * 3 * 2 * 1 = 36.
            var p = (lengthA + lengthB + lengthC) / (decimal)divisor;
            var q1 = p * (p - lengthA);
            var q2 = q1 * (p - lengthB);
            var area = q2 * (p - lengthC);
            // The square root is taken in double, so the result carries double precision, not
            // decimal precision. For sides 3, 4, 5 the root of 36 is 6.
            var sqRt = Math.Sqrt((double)area);

            // The double result is cast back to decimal for the formula language.
            return (decimal?)sqRt;
        }
    }
}
