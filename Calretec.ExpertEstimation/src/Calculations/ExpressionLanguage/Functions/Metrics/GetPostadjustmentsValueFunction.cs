/*
 * Exposes the GetPOV metrics-sheet function. It takes only the calculation context and returns the
 * post-adjustments total that is already stored on the line's parent context.
 */
using System.ComponentModel;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Attributes;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Shared;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Metrics
{
    [FunctionAlias("GetPOV")]
    public static class GetPostadjustmentsValueFunction
    {
        [Description("Returns the total value of post-adjustment costs in the project")]
        [FunctionAvailableInMetricsCalculationSheet]
        public static decimal Function(MetricCalculationSheetLineCalculationContext context)
        {
            return context.ParentContext.PostadjustmentsTotal;
        }
    }
}
