/*
 * Builds a resource-usage subset for the schedule items whose Unit matches a case-insensitive
 * pattern and returns a cache reference to it. Function takes the usage source, finds the matching
 * schedule item ids, keeps only usage entries keyed by those ids, then drops null usages and
 * stores the result in the line's ResourceUsageCache. The returned reference is the only handle to
 * the stored subset, so later functions read it back through the same cache.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.Calculators.Metrics;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Attributes;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Shared;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Metrics
{
    /// <summary>
    /// Returns the Resource Usage for Schedule items with the nominated value in the Unit Column based on either the Project or provided Resource Usage source
    /// </summary>
    // ReSharper disable once IdentifierTypo
    [FunctionAlias(Alias)]
    public static class GetResourceUsageForScheduleItemUnitFunction
    {
        private const string Alias = "GetRUSIU";

        /// <summary>
        /// Gets the resource usage 
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="unit">Referenced Schedule Unit (with or without a wild card of *), in double inverted commas</param>
        /// <param name="resourceUsage">The Resource Usage source (optional)</param>
        /// <returns>The calculated resource usage per Schedule Item</returns>
        [ResourceUsageFunction]
        [Description("Returns the Resource Usage for Schedule items with the nominated value in the Unit Column based on either the Project or provided Resource Usage source.")]
        [FunctionAvailableInMetricsCalculationSheet]
        public static ResourceUsageReference Function(MetricCalculationSheetLineCalculationContext context, [Description("Referenced Schedule Unit (with or without a wild card of *), in double inverted commas")] StringConstantReference unit, [Description("The Resource Usage source")] ResourceUsageReference resourceUsage = null)
        {
            // The optional resourceUsage argument is passed on, so the filter below applies to
            // whichever usage dictionary this call returns.
            var usageToReference = GetResourceUsageForPattern.UsagesToReference(context, resourceUsage);

            // Ids come from every cost schedule item in the parent context, not only from those
            // present in the usage source.
            var scheduleItemsToInclude = GetScheduleItemsToInclude(context, unit.StringConstant);

            var calculatedUsage = GetCalculatedUsage(usageToReference, scheduleItemsToInclude);
            
            return GetResourceUsageReference(context, calculatedUsage);
        }

        private static Guid[] GetScheduleItemsToInclude(IMetricCalculationSheetLineCalculationContext context, string pattern)
        {
            // Capacity is the total item count, an upper bound because at most every item can
            // match.
            var idList = new List<Guid>(context.ParentContext.CostScheduleItemCalculationModelsById.Count);
            // One matcher is built per call and reused for every item, e.g. pattern "m2" matches
            // units "M2" and "m2".
            IMatcher matcher = WildcardMatch.CreateCaseInsensitiveMatcher(pattern);
            
            foreach (var scheduleItemCalculationModelById in context.ParentContext.CostScheduleItemCalculationModelsById)
            { 
                if (matcher.IsMatch(scheduleItemCalculationModelById.Value.Unit))
                {
                    idList.Add(scheduleItemCalculationModelById.Key);
                }
            }

            return idList.ToArray();
        }

        private static ResourceUsageReference GetResourceUsageReference(IMetricCalculationSheetLineCalculationContext context, Dictionary<Guid, ResourceUsage> calculatedUsage)
        {
            // Null usages are removed only here, after the id filter, so matched items without a
            // usage value are absent from the cached result.
            return context.ResourceUsageCache.Set(
                calculatedUsage
                    .Where(c => c.Value != null)
                    .ToDictionaryWithCapacity(
                        i => i.Key,
                        i => i.Value));
        }

        private static Dictionary<Guid, ResourceUsage> GetCalculatedUsage(Dictionary<Guid, ResourceUsage> usageToReference, Guid[] scheduleItemsToInclude)
        {
            // Keeps usage entries whose key is a matched id; usage keyed by an unmatched or
            // unknown item is dropped, and matched items with no usage entry add nothing.
            return
                usageToReference
                    .Where(c => scheduleItemsToInclude.Contains(c.Key))
                    .ToDictionaryWithCapacity(
                        i => i.Key,
                        i => i.Value);
        }
    }
}
