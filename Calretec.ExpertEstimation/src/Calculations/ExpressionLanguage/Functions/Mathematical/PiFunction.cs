/*
 * Gives the expression language pi as a decimal constant that takes no arguments.
 */
using System.ComponentModel;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Attributes;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Mathematical
{
    public static class PiFunction
    {
        [Description("Returns the value of pi (π)")]
        [FunctionAvailableInDirectCostSchedule]
        [FunctionAvailableInCostEstimate]
        [FunctionAvailableInMetricsCalculationSheet]
        [FunctionAvailableInResourceCalculationSheet]
        [FunctionAvailableInOverheadCostSchedule]
        [FunctionAvailableInTakeOff]
        public static decimal? Function()
        {
            // The underscores are digit separators only. The literal holds 15 significant digits,
            // the same value the circle functions get by converting Math.PI to decimal.
            return 3.141_592_653_5897_9m;
        }
    }
}
