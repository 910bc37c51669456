/*
 * Narrows a resource-usage dictionary to the entries whose schedule item is marked as root and
 * stores that subset in the line's ResourceUsageCache. With no reference the project's
 * per-schedule-item usage is the source; otherwise the usage already cached under the given
 * reference is used. Function returns the new cache reference, and null usage values pass through
 * unchanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Attributes;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Metrics
{
    /// <summary>
    /// Returns the Resource Usage of all Top Level Schedule Items in the project or referenced Resource Usage element
    /// </summary>
    [FunctionAlias(Alias)]
    public static class GetResourceUsageForTopLevelScheduleItemsFunction
    {
        private const string Alias = "GetRUFTLSI";

        /// <summary>
        /// Gets the resource usage for all Root level Schedule Items 
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="resourceUsageReference">The Resource Usage source (optional)</param>
        /// <returns>The calculated resource usage per Schedule Item</returns>
        [ResourceUsageFunction]
        [FunctionAvailableInMetricsCalculationSheet]
        [Description("Returns the Resource Usage of all Top Level Schedule Items in the project or referenced Resource Usage element")]
        public static ResourceUsageReference Function(IMetricCalculationSheetLineCalculationContext context, [Description("The Resource Usage source (optional)")] ResourceUsageReference resourceUsageReference = null)
        {
            var rootUsageReference = RootUsageReference(context, resourceUsageReference);
            // The filtered dictionary is stored as a new cache entry; the source dictionary is not
            // modified.
            return context.ResourceUsageCache.Set(rootUsageReference);
        }

        private static Dictionary<Guid, ResourceUsage> RootUsageReference(IMetricCalculationSheetLineCalculationContext context, ResourceUsageReference resourceUsageReference)
        {
            return SourceUsageForReference(context, resourceUsageReference)
                .Where(kvp => ReferencesRootScheduleItem(context, kvp.Key))
                .ToDictionaryWithCapacity(kvp => kvp.Key, kvp => kvp.Value);
        }

        private static bool ReferencesRootScheduleItem(IMetricCalculationSheetLineCalculationContext context, Guid costScheduleItemId)
        {
            // An id with no calculation model gives null from GetValueOrDefault and so false,
            // which drops that usage entry instead of throwing.
            return context.ParentContext.CostScheduleItemCalculationModelsById.GetValueOrDefault(costScheduleItemId)?.IsRoot ?? false;
        }

        private static Dictionary<Guid, ResourceUsage> SourceUsageForReference(IMetricCalculationSheetLineCalculationContext context, ResourceUsageReference resourceUsageReference)
        {
            // A null reference selects the project-wide usage per schedule item; any other
            // reference is looked up in this line's cache.
            return resourceUsageReference is null
                ? context.ParentContext.ResourceUsagePerScheduleItem
                : context.ResourceUsageCache.Get(resourceUsageReference);
        }
    }
}
