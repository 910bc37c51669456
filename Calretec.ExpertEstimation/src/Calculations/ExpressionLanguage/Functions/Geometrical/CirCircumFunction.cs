/*
 * Computes a circle's circumference as 2 times pi times the radius, and rejects a missing or
 * negative radius with an ArgumentException.
 */
using System;
using System.ComponentModel;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Attributes;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Geometrical
{
    public static class CirCircumFunction
    {
        [Description("Returns the circumference of a circle")]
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
                throw new ArgumentException("A radius must be given for calculating a circle's circumference.",
                    nameof(radius));
            }
            
            if (radius < 0.00M)
            {
                throw new ArgumentException("A radius cannot be a negative value.",
                    nameof(radius));
            }
            
            // Only pi comes from double here and the rest is decimal arithmetic. For example,
            // radius 1.5 gives 2 × 3.14159265358979 × 1.5 = 9.42477796076937, and a zero radius
            // returns 0.
            return 2 * (decimal)Math.PI * radius.Value;
        }
    }
}
