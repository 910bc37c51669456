/*
 * Computes a circle's area, pi times the radius squared, for the expression language. A missing or
 * negative radius is rejected with an ArgumentException before any arithmetic runs.
 */
using System;
using System.ComponentModel;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Attributes;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Geometrical
{
    public static class CirAreaFunction
    {
        [Description("Returns the area of a circle")]
        [FunctionAvailableInDirectCostSchedule]
        [FunctionAvailableInCostEstimate]
        [FunctionAvailableInMetricsCalculationSheet]
        [FunctionAvailableInResourceCalculationSheet]
        [FunctionAvailableInOverheadCostSchedule]
        [FunctionAvailableInTakeOff]
        public static decimal Function([Description("The radius of the circle")] decimal? radius)
        {
            if (!radius.HasValue)
            {
                throw new ArgumentException("A radius must be given for calculating a circle's area.",
                    nameof(radius));
            }
            
            // A radius of zero passes this check and yields an area of 0.
            if (radius < 0.00M)
            {
                throw new ArgumentException("A radius cannot be less than zero.",
                    nameof(radius));
            }
            
            // The square and the multiplication run in double, so the decimal result has only
            // double precision. A radius large enough to push the area past decimal's range throws
            // OverflowException on the cast back.
            return (decimal)(Math.PI * Math.Pow((double)radius.Value, 2));
        }
    }
}
