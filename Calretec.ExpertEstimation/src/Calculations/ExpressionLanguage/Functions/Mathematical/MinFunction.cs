/*
 * Returns the smallest value in an array of nullable decimals, ignoring null entries.
 */
using System.ComponentModel;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Attributes;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Mathematical
{
    public static class MinFunction
    {
        [Description("Returns the smallest of the set of specified numbers")]
        [FunctionAvailableInDirectCostSchedule]
        [FunctionAvailableInCostEstimate]
        [FunctionAvailableInMetricsCalculationSheet]
        [FunctionAvailableInResourceCalculationSheet]
        [FunctionAvailableInOverheadCostSchedule]
        [FunctionAvailableInTakeOff]
        public static decimal? Function([Description("The set of numbers to find the smallest in")] decimal?[] collection)
        {
            // The nullable Min overload returns null rather than throwing when no values remain.
            // For example, {3, null, 7} gives 3, while a null array makes Where throw
            // ArgumentNullException.
            return collection.Where(d => d.HasValue).Min();
        }
    }
}
