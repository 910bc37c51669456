/*
 * Provides a helper, carrying no alias or sheet attributes, that narrows a resource usage source
 * to entries belonging to cost schedule items of one cost schedule type. The result is stored in
 * the line's resource usage cache to obtain the returned reference.
 */
using Calretec.ExpertEstimation.Calculations.Calculators.Metrics;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Metrics
{
    public static class GetResourceUsageForSchedule
    {
        public static ResourceUsageReference Function(
            MetricCalculationSheetLineCalculationContext context,
            CostScheduleType costScheduleType,
            ResourceUsageReference resourceUsageReference = null)
        {
            return context.ResourceUsageCache.Set(CostScheduleResourceUsages(context, costScheduleType, resourceUsageReference));
        }

        private static Dictionary<Guid, ResourceUsage> CostScheduleResourceUsages(
            MetricCalculationSheetLineCalculationContext context,
            CostScheduleType costScheduleType,
            ResourceUsageReference resourceUsageReference = null)
        {
            // Get resource usages
            var sourceResourceUsages = GetResourceUsageForPattern.UsagesToReference(context, resourceUsageReference);

            var costScheduleItemIds = CostScheduleItemIds(context, costScheduleType);

            // Source usage keys are treated as cost schedule item ids, and whole entries are kept
            // or dropped, with no per-resource filtering of their quantities.
            return sourceResourceUsages
                .Where(sourceUsage => costScheduleItemIds.Contains(sourceUsage.Key))
                .ToDictionaryWithCapacity(kvp => kvp.Key, kvp => kvp.Value);
        }

        private static IEnumerable<Guid> CostScheduleItemIds(
            MetricCalculationSheetLineCalculationContext context,
            CostScheduleType costScheduleType)
        {
            // The ids come from the cost schedule item models whose CostScheduleType equals the
            // requested type; if none match, the cached dictionary is empty.
            return context.ParentContext
                .CostScheduleItemCalculationModelsById
                .Where(i => i.Value.CostScheduleType == costScheduleType)
                .Select(i => i.Key);
        }
    }
}
