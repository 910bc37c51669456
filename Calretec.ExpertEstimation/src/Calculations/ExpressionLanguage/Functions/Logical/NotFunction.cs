/*
 * Gives the expression language logical negation. The argument is a plain bool rather than a
 * nullable one, so there is no missing-value case, and the result is always the inverse of the
 * input.
 */
using System.ComponentModel;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Attributes;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Logical
{
    public static class NotFunction
    {
        [FunctionAvailableInDirectCostSchedule]
        [FunctionAvailableInCostEstimate]
        [FunctionAvailableInMetricsCalculationSheet]
        [FunctionAvailableInResourceCalculationSheet]
        [FunctionAvailableInOverheadCostSchedule]
        [FunctionAvailableInTakeOff]
        [Description("Inverts a logical (true or false) value")]
        public static bool Function([Description("The logical value to invert")] bool value)
        {
            return !value;
        }
    }
}
