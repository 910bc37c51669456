/*
 * Builds a resource usage limited to resources whose supplier text matches a wildcard pattern, for
 * use on metric calculation sheet lines. Function first turns the pattern into a dictionary of
 * matching resource summaries, keyed by resource id. It then resolves the source usages through
 * GetResourceUsageForPattern.UsagesToReference and, for every source entry, keeps only the
 * quantities that belong to matched resources. Entries left with no matched quantity are dropped,
 * and the filtered dictionary is stored in the line's resource usage cache, whose Set call yields
 * the reference returned to the expression.
 */
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Attributes;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Shared;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Calculations.Calculators.Metrics;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Metrics
{
    [FunctionAlias("GetRURS")]
    public static class GetResourceUsageForResourceSupplierFunction
    {
        [ResourceUsageFunction]
        [FunctionAvailableInMetricsCalculationSheet]
        [Description(
            "Returns the Resource Usage for Resource with the nominated value in the Subcontractor/Supplier " +
            "Column based on either the Project or provided Resource Usage source.")]
        public static ResourceUsageReference Function(
            MetricCalculationSheetLineCalculationContext context,
            [Description("The value to match (with or without a wild card of *), in double inverted commas")]
            StringConstantReference supplierName,
            [Description("The Resource Usage source (optional)")]
            ResourceUsageReference resourceUsageReference = null)
        {
            // Match resources
            var resources = MatchResources(context, supplierName);

            // Get resource usages
            var sourceResourceUsages = GetResourceUsageForPattern.UsagesToReference(context, resourceUsageReference);

            return context.ResourceUsageCache.Set(CalculateResourceUsages(sourceResourceUsages, resources));
        }

        private static Dictionary<Guid, IResourceCalculationResultSummary> MatchResources(
            MetricCalculationSheetLineCalculationContext context, StringConstantReference supplierName)
        {
            var baseResources = ResourcesMatchingSupplier(context, supplierName);

            // Supplier is read from the resource models in Resources, but the usage needs the
            // calculated summaries in ResourceResults, so the matched ids link the two
            // collections; a summary whose id did not match gets null from MatchResource and is
            // left out.
            return context.ParentContext.ResourceResults.SelectWhere(i => MatchResource(baseResources, i.Value));
        }

        private static IEnumerable<Guid> ResourcesMatchingSupplier(
            MetricCalculationSheetLineCalculationContext context,
            StringConstantReference supplierName)
        {
            var matcher = WildcardMatch.CreateCaseInsensitiveMatcher(supplierName.StringConstant);
            return context.ParentContext.Resources
                .SelectWhere(resourceKvp => resourceKvp.Key, resourceKvp => MatchResourceSupplier(resourceKvp.Value, matcher)).Keys;
        }

        private static IMetricResourceCalculationModel MatchResourceSupplier(IMetricResourceCalculationModel resource, IMatcher matcher) 
        {
            // A resource with no supplier never reaches the matcher and counts as not matching.
            if (resource.Supplier == null || !matcher.IsMatch(resource.Supplier)) return null;
            return resource;
        }
 
        private static IResourceCalculationResultSummary MatchResource(IEnumerable<Guid> resourceIds, IResourceCalculationResultSummary candidate)
        {
            if (!resourceIds.Contains(candidate.Id)) return null;
            return candidate;
        }

        private static Dictionary<Guid, ResourceUsage> CalculateResourceUsages(
            Dictionary<Guid, ResourceUsage> sourceResourceUsages,
            Dictionary<Guid, IResourceCalculationResultSummary> matchedResources)
        {
            return sourceResourceUsages
                .SelectWhere(
                    resourceUsage => resourceUsage.Key,
                    resourceUsage => CalculateResourceUsage(matchedResources, resourceUsage.Value));
        }

        private static ResourceUsage CalculateResourceUsage(
            Dictionary<Guid, IResourceCalculationResultSummary> matchedResources,
            ResourceUsage resourceUsage)
        {
            // Each source usage is split by resource id; for example, quantities {A: 2, B: 5} with
            // only A matched give one part built for A with quantity 2, and if neither A nor B
            // matched, the whole entry is removed by returning null.
            var results = resourceUsage.ResourceQuantities
                .SelectWhere(quantity => ResourceUsageFor(matchedResources, quantity.Key, quantity.Value));

            if (!results.Any()) return null;
            return new ResourceUsage(results.Values);
        }

        private static ResourceUsage ResourceUsageFor(Dictionary<Guid, IResourceCalculationResultSummary> matchedResources, Guid key, decimal quantity)
        {
            if (!matchedResources.ContainsKey(key)) return null;
            // The part is built from the matched summary's own ResourceUsage together with the
            // source quantity.
            return new ResourceUsage(new[] { matchedResources[key].ResourceUsage }, quantity);
        }
    }
}
