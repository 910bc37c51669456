/*
 * Exposes the GetPSV metrics-sheet function. It returns the provisional sums total stored on the
 * line's parent context and takes no arguments besides the context.
 */
using System.ComponentModel;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Attributes;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Shared;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Metrics
{
    [FunctionAlias("GetPSV")]
    public static class GetProvisionalSumValueFunction
    {
        [Description("Returns the total value of provisional sums in the project")]
        [FunctionAvailableInMetricsCalculationSheet]
        public static decimal Function(MetricCalculationSheetLineCalculationContext context)
        {
            return context.ParentContext.ProvisionalSumsTotal;
        }
    }
}
