/*
 * Gives the expression language a conditional choice: a bool condition selects one of two nullable
 * decimals, which is returned untouched.
 */
using System.ComponentModel;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Attributes;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Logical
{
    public static class IfFunction
    {
        [Description("Evaluates a mathematical test and returns a value based on the result")]
        [FunctionAvailableInDirectCostSchedule]
        [FunctionAvailableInCostEstimate]
        [FunctionAvailableInMetricsCalculationSheet]
        [FunctionAvailableInResourceCalculationSheet]
        [FunctionAvailableInOverheadCostSchedule]
        [FunctionAvailableInTakeOff]
        public static decimal? Function(
            [Description("The condition to evaluate that returns true or false")] bool condition,
            [Description("The value to return if the condition is true")] decimal? ifTrue,
            [Description("The value to return if the condition is false")] decimal? ifFalse)
        {
            // Both values arrive already computed, so the caller has evaluated the side that is
            // not chosen as well. A null on the chosen side is returned as null rather than
            // rejected.
            return condition ? ifTrue : ifFalse;
        }
    }
}
