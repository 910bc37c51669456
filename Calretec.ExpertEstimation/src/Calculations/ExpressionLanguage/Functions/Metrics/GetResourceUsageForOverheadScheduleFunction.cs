/*
 * Exposes GetRUOS, a resource-usage function for metrics sheets. It delegates to
 * GetResourceUsageForSchedule with the overhead cost schedule type and passes the optional source
 * reference through unchanged. The returned reference comes straight from that shared helper, so
 * any change to schedule filtering belongs there.
 */
using System.ComponentModel;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Attributes;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Shared;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Metrics
{
    [FunctionAlias("GetRUOS")]
    public static class GetResourceUsageForOverheadScheduleFunction
    {
        [ResourceUsageFunction]
        [FunctionAvailableInMetricsCalculationSheet]
        [Description("Returns the Resource Usage for Overhead Cost Schedule items based on either the Project or provided Resource Usage source.")]
        public static ResourceUsageReference Function(MetricCalculationSheetLineCalculationContext context,
            [Description("The Resource Usage source (optional)")] ResourceUsageReference resourceUsageReference = null)
        {
            return GetResourceUsageForSchedule.Function(context, CostScheduleType.OverheadCostSchedule, resourceUsageReference);
        }
    }
}
