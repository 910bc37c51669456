/*
 * Exposes the GetPTV metrics-sheet function. It takes only the calculation context and returns the
 * project total already computed on its parent context, with no further arithmetic.
 */
using System.ComponentModel;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Attributes;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Shared;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Metrics
{
    [FunctionAlias("GetPTV")]
    public static class GetProjectTotalValueFunction
    {
        [Description("Returns the project total")]
        [FunctionAvailableInMetricsCalculationSheet]
        public static decimal Function(MetricCalculationSheetLineCalculationContext context)
        {
            return context.ParentContext.ProjectTotal;
        }
    }
}
