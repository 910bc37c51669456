/*
 * Filters resource usage down to the resources accepted by a predicate the caller supplies.
 * Function picks the matching resources from the parent context's results and takes the source
 * usage, either the project default or a cached reference. It then rebuilds each schedule item's
 * usage with only those resources and stores the result in ResourceUsageCache, returning its
 * reference.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Metrics
{
    public static class GetResourceUsageForPattern
    {
        public static ResourceUsageReference Function(MetricCalculationSheetLineCalculationContext context,
            Func<IResourceCalculationResultSummary, bool> matchFunction, ResourceUsageReference resourceUsageReference = null)
        {
            // Keyed by resource id, so each quantity key in a usage can be checked and resolved
            // directly.
            var matchedResources = context.ParentContext.ResourceResults.Values
                .Where(matchFunction)
                .ToDictionaryWithCapacity(resource => resource.Id);
            var matchingResourceUsage = UsagesToReference(context, resourceUsageReference);

            return context.ResourceUsageCache.Set(CalculateResourceUsages(matchingResourceUsage, matchedResources));
        }

        public static Dictionary<Guid, ResourceUsage> UsagesToReference(IMetricCalculationSheetLineCalculationContext context, ResourceUsageReference reference)
        {
            // A null reference means the project-wide usage per schedule item. Otherwise the map
            // stored earlier by another resource-usage function is fetched from the line's cache.
            return reference == null ? context.ParentContext.ResourceUsagePerScheduleItem : context.ResourceUsageCache.Get(reference);
        }
        
        private static Dictionary<Guid, ResourceUsage> CalculateResourceUsages(
            Dictionary<Guid, ResourceUsage> sourceResourceUsages,
            Dictionary<Guid, IResourceCalculationResultSummary> matchedResources)
        {
            // Keeps each schedule item's id and replaces its usage with the filtered one.
            return sourceResourceUsages
                .SelectWhere(resourceUsage => resourceUsage.Key, resourceUsage => CalculateResourceUsage(matchedResources, resourceUsage.Value));
        }

        private static ResourceUsage CalculateResourceUsage(Dictionary<Guid, IResourceCalculationResultSummary> matchedResources,
            ResourceUsage resourceUsage)
        {
            // Every resource quantity becomes its own single-resource usage, or null when the
            // resource did not match.
            var filteredResourceQuantities = resourceUsage.ResourceQuantities.SelectWhere(quantity => ResourceUsageFor(matchedResources, quantity.Key, quantity.Value));

            // A schedule item with no matching resources yields null rather than an empty usage.
            if (!filteredResourceQuantities.Any()) return null;

            return new ResourceUsage(filteredResourceQuantities.Values, decimal.One, false);
        }

        /// <summary>
        /// Wraps one matched resource's quantity in a new ResourceUsage. A key absent from the
        /// matched set gives null.
        /// </summary>
        private static ResourceUsage ResourceUsageFor(Dictionary<Guid, IResourceCalculationResultSummary> matchedResources, Guid key, decimal quantity)
        {
            if (!matchedResources.ContainsKey(key))
            {
                return null;
            }

            var newResourceUsage = new ResourceUsage();
            newResourceUsage.AddQuantity(matchedResources[key], quantity, false);

            return newResourceUsage;
        }
    }
}
