/*
 * Computes cost, margin, unit and carbon totals for an item's resource usage from per-resource
 * calculation results indexed by resource id at construction. The resources the usage references
 * are split into two disjoint sets by the sell-rate mode. Under IgnoreSellRates every used
 * resource counts as without sell rate. Otherwise a resource with a MarginPerUnitIfUsingSellRate
 * value counts as with sell rate and the rest as without. Totals multiply each resource's
 * CalculatedRate by its quantity in the usage, grouped by resource type or folder. The only field
 * is the lookup, so the public methods need no call order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Calculations.Calculators
{
    public class ResourceUsageCalculator : IResourceUsageCalculator
    {
        /// <summary>
        /// Lookup built once from the constructor's results; every total is restricted to resources
        /// found here, whatever the usage lists.
        /// </summary>
        private readonly IDictionary<Guid, IBaseResourceCalculationResult> _resourceResultsByResourceId;

        public ResourceUsageCalculator(IEnumerable<IBaseResourceCalculationResult> resourceResults)
        {
            _resourceResultsByResourceId = resourceResults.ToDictionaryWithCapacity(k => k.Id);
        }

        /// <summary>
        /// Returns null rather than throwing for an unknown id, which lets the rate and margin
        /// helpers below fall back with the null-conditional operator.
        /// </summary>
        public IBaseResourceCalculationResult GetResourceResult(Guid resourceId)
        {
            if (!_resourceResultsByResourceId.TryGetValue(resourceId, out var result))
            {
                return null;
            }
            return result;
        }

        /// <summary>
        /// Direct cost of one resource type over the without-sell-rate set, e.g. rate 10 times
        /// quantity 3 gives 30; a null quantity makes that product null before summing.
        /// </summary>
        public decimal? GetBaseResourceTypeDirectTotalWithoutSellRates(ResourceType resourceType,
            IReadOnlyResourceUsage resourceUsage, CalculateResourceSellRateMode resourceSellRateMode)
        {
            return GetQuantitiesForResourcesWithoutSellRates(resourceUsage, resourceSellRateMode)
                .Where(q => q.Key.ResourceType == resourceType)
                .Select(q => CalculatedRateForResourceId(q.Key.Id) * q.Value)
                .SumWithNullCheck();
        }

        /// <summary>
        /// Same as the method above but over the with-sell-rate set, which is empty under
        /// IgnoreSellRates.
        /// </summary>
        public decimal? GetBaseResourceTypeDirectTotalWithSellRates(ResourceType resourceType,
            IReadOnlyResourceUsage resourceUsage, CalculateResourceSellRateMode resourceSellRateMode)
        {
            return GetQuantitiesForResourcesWithSellRates(resourceUsage, resourceSellRateMode)
                .Where(q => q.Key.ResourceType == resourceType)
                .Select(q => CalculatedRateForResourceId(q.Key.Id) * q.Value)
                .SumWithNullCheck();
        }

        /// <summary>
        /// Unlike the sell-rate variants, this walks every known resource of the type rather than
        /// only those the usage lists, and it ignores the sell-rate mode; the quantity comes from
        /// GetQuantity for each id.
        /// </summary>
        public decimal? GetBaseResourceTypeDirectTotal(ResourceType resourceType, IReadOnlyResourceUsage resourceUsage)
        {
            return _resourceResultsByResourceId.Values
                .Where(r => r.ResourceType == resourceType)
                .Select(r => resourceUsage.GetQuantity(r.Id) * r.CalculatedRate)
                .SumWithNullCheck();
        }

        /// <summary>
        /// Null under IgnoreSellRates. Otherwise LINQ Sum on nullable decimals skips null products
        /// and gives 0 when nothing matches, so a type with no sell-rate resources yields 0, not
        /// null.
        /// </summary>
        public decimal? GetBaseResourceTypeMarginTotalWithSellRates(ResourceType resourceType,
            IReadOnlyResourceUsage resourceUsage, CalculateResourceSellRateMode resourceSellRateMode)
        {
            if (resourceSellRateMode == CalculateResourceSellRateMode.IgnoreSellRates) return null;

            return GetQuantitiesForResourcesWithSellRates(resourceUsage, resourceSellRateMode)
                .Where(q => q.Key.ResourceType == resourceType)
                .Select(q => MarginPerUnitForResourceId(q.Key.Id) * q.Value)
                .Sum();
        }

        /// <summary>
        /// One entry per non-group resource type, each computed with
        /// GetBaseResourceTypeDirectTotal.
        /// </summary>
        public Dictionary<ResourceType, decimal? /*total*/> GetBaseResourceTypeDirectTotals(
            IReadOnlyResourceUsage itemResourceUsage)
        {
            return CommonConstants.NonGroupResourceTypes.ToDictionaryWithCapacity(
                type => type,
                type => GetBaseResourceTypeDirectTotal(type, itemResourceUsage));
        }
        
        public IDictionary<ResourceType, decimal? /*total*/> GetBaseResourceTypeDirectTotalsWithSellRates(
            IReadOnlyResourceUsage itemResourceUsage, CalculateResourceSellRateMode resourceSellRateMode)
        {
            // Materialized dictionary, so the foreach below reads quantities once.
            var resourceQuantities = GetQuantitiesForResourcesWithSellRates(itemResourceUsage, resourceSellRateMode);
            var resultsByType = new Dictionary<ResourceType, decimal?>(CommonConstants.NonGroupResourceTypes.Length);

            // Pre-seeding with null keeps a key for every type; a type with no sell-rate resources
            // stays null instead of 0.
            CommonConstants.NonGroupResourceTypes.ForEach(type => { resultsByType[type] = null; });

            foreach (var resourceQuantity in resourceQuantities)
            {
                // A null running total is treated as 0, so the first resource of a type starts the
                // sum, e.g. 10 times 3 then 5 times 2 gives 30 then 40; a type outside
                // NonGroupResourceTypes fails TryGetValue and gets a new key.
                var priorResult = resultsByType.TryGetValue(resourceQuantity.Key.ResourceType, out var resultForType) &&
                                  resultForType != null
                    ? resultForType
                    : 0m;
                // A null quantity makes the product null, and adding null sets this type's entry
                // to null.
                resultsByType[resourceQuantity.Key.ResourceType] = priorResult +
                                                                   (resourceQuantity.Key.CalculatedRate *
                                                                    resourceQuantity.Value);
            }

            return resultsByType;
        }
        
        /// <summary>
        /// Mirrors GetBaseResourceTypeDirectTotalsWithSellRates over the without-sell-rate set,
        /// which under IgnoreSellRates holds every used resource.
        /// </summary>
        public IDictionary<ResourceType, decimal? /*total*/> GetBaseResourceTypeDirectTotalsWithoutSellRates(
            IReadOnlyResourceUsage itemResourceUsage, CalculateResourceSellRateMode resourceSellRateMode)
        {
            // This is a deferred query, so it runs when the foreach enumerates it.
            var resourceQuantities = GetQuantitiesForResourcesWithoutSellRates(itemResourceUsage, resourceSellRateMode);
            var resultsByType = new Dictionary<ResourceType, decimal?>(CommonConstants.NonGroupResourceTypes.Length);

            CommonConstants.NonGroupResourceTypes.ForEach(type => { resultsByType[type] = null; });

            foreach (var resourceQuantity in resourceQuantities)
            {
                var priorResult = resultsByType.TryGetValue(resourceQuantity.Key.ResourceType, out var resultForType) &&
                                  resultForType != null
                    ? resultForType
                    : 0m;
                resultsByType[resourceQuantity.Key.ResourceType] = priorResult +
                                                                   (resourceQuantity.Key.CalculatedRate *
                                                                    resourceQuantity.Value);
            }

            return resultsByType;
        }

        /// <summary>
        /// One margin entry per non-group type; under IgnoreSellRates every entry is null.
        /// </summary>
        public IDictionary<ResourceType, decimal? /*total*/> GetBaseResourceTypeMarginTotalsWithSellRates(
            IReadOnlyResourceUsage itemResourceUsage, CalculateResourceSellRateMode resourceSellRateMode)
        {
            return CommonConstants.NonGroupResourceTypes.ToDictionaryWithCapacity(
                type => type,
                type => GetBaseResourceTypeMarginTotalWithSellRates(type, itemResourceUsage, resourceSellRateMode));
        }

        /// <summary>
        /// Unknown ids count as rate 0 rather than null, so they add nothing to a total instead of
        /// making it null.
        /// </summary>
        protected decimal CalculatedRateForResourceId(Guid resourceId)
        {
            return GetResourceResult(resourceId)?.CalculatedRate ?? 0m;
        }

        /// <summary>
        /// Stays null both for unknown ids and for resources without a sell-rate margin.
        /// </summary>
        protected decimal? MarginPerUnitForResourceId(Guid resourceId)
        {
            return GetResourceResult(resourceId)?.MarginPerUnitIfUsingSellRate;
        }

        /// <summary>
        /// Complement of GetQuantitiesForResourcesWithSellRates: under IgnoreSellRates every used
        /// resource passes; otherwise only those with no margin per unit. Each pair holds the
        /// result and its quantity from GetQuantity.
        /// </summary>
        protected IEnumerable<KeyValuePair<IBaseResourceCalculationResult, decimal?>>
            GetQuantitiesForResourcesWithoutSellRates(IReadOnlyResourceUsage resourceUsage,
                CalculateResourceSellRateMode resourceSellRateMode)
        {
            return _resourceResultsByResourceId.TryGetMany(resourceUsage.Resources.ToArray())
                .Where(resourceResult =>
                    resourceSellRateMode == CalculateResourceSellRateMode.IgnoreSellRates ||
                    !resourceResult.MarginPerUnitIfUsingSellRate.HasValue)
                .Select(resourceResult => new
                    KeyValuePair<IBaseResourceCalculationResult, decimal?>(resourceResult,
                        resourceUsage.GetQuantity(resourceResult.Id)));
        }

        /// <summary>
        /// Returns an empty dictionary under IgnoreSellRates, so every sell-rate total sees no
        /// resources in that mode.
        /// </summary>
        protected IEnumerable<KeyValuePair<IBaseResourceCalculationResult, decimal?>>
            GetQuantitiesForResourcesWithSellRates(IReadOnlyResourceUsage resourceUsage,
                CalculateResourceSellRateMode resourceSellRateMode)
        {
            if (resourceSellRateMode != CalculateResourceSellRateMode.IgnoreSellRates)
            {
                return _resourceResultsByResourceId
                    .TryGetMany(resourceUsage.Resources.ToArray())
                    .Where(r => r.MarginPerUnitIfUsingSellRate.HasValue)
                    .ToDictionaryWithCapacity(k => k, v => resourceUsage.GetQuantity(v.Id));
            }

            return new Dictionary<IBaseResourceCalculationResult, decimal?>();
        }

        /// <summary>
        /// Direct cost of the without-sell-rate set grouped by each resource's FolderId, kept only
        /// for the requested categories.
        /// </summary>
        public IDictionary<Guid /*category*/, decimal? /*total*/> TotalWithoutSellRatesPerCategory(
            IEnumerable<Guid> typeCategories, IReadOnlyResourceUsage usage, CalculateResourceSellRateMode resourceSellRateMode)
        {
            // typeCategories is enumerated for each resource and again in the loop below, so it
            // should be a collection that can be read more than once.
            var result = GetQuantitiesForResourcesWithoutSellRates(usage, resourceSellRateMode)
                .Where(resourceResult => typeCategories.Contains(resourceResult.Key.FolderId))
                .GroupBy(resourceResult => resourceResult.Key.FolderId)
                .ToDictionaryWithCapacity(
                    grouping => grouping.Key,
                    grouping => grouping.Select(resourceResult =>
                        resourceResult.Key.CalculatedRate * resourceResult.Value).SumWithNullCheck());

            // Requested categories with no matching resources get a null entry, so the result has
            // a key for each requested id; repeated ids only overwrite the same key.
            foreach (var typeCategory in typeCategories)
            {
                if (!result.ContainsKey(typeCategory))
                {
                    result[typeCategory] = null;
                }
            }

            return result;
        }
        
        /// <summary>
        /// Same grouping and null-filling as TotalWithoutSellRatesPerCategory, over the
        /// with-sell-rate set.
        /// </summary>
        public IDictionary<Guid /*category*/, decimal? /*total*/> TotalWithSellRatesPerCategory(
            IEnumerable<Guid> typeCategories, IReadOnlyResourceUsage usage, CalculateResourceSellRateMode resourceSellRateMode)
        {
            var result = GetQuantitiesForResourcesWithSellRates(usage, resourceSellRateMode)
                .Where(resourceResult => typeCategories.Contains(resourceResult.Key.FolderId))
                .GroupBy(resourceResult => resourceResult.Key.FolderId)
                .ToDictionaryWithCapacity(
                    grouping => grouping.Key,
                    grouping => grouping.Select(resourceResult =>
                        resourceResult.Key.CalculatedRate * resourceResult.Value).SumWithNullCheck());

            foreach (var typeCategory in typeCategories)
            {
                if (!result.ContainsKey(typeCategory))
                {
                    result[typeCategory] = null;
                }
            }

            return result;
        }

        /// <summary>
        /// For each non-group type, scales each used resource's per-unit quantities by its usage
        /// quantity and combines them with MergeDecimalLookups; a type with no such resources still
        /// gets an entry.
        /// </summary>
        public IDictionary<ResourceType, IDictionary<string, decimal>> UnitsPerResourceType(IReadOnlyResourceUsage usage)
        {
            var resourceTypes = CommonConstants.NonGroupResourceTypes;
            
            var result = new Dictionary<ResourceType, IDictionary<string, decimal>>();

            foreach (var resourceType in resourceTypes)
            {
                var unitsMap = _resourceResultsByResourceId.Values
                    .Where(r => r.ResourceType == resourceType)
                    .Where(r => usage.Resources.Contains(r.Id))
                    .Where(r => r.ResourceUsage?.UnitQuantities != null)
                    .Select(r => r.ResourceUsage.UnitQuantities.ToDictionaryWithCapacity(k => k.Key, v => v.Value * usage.ResourceQuantities[r.Id]))
                    .MergeDecimalLookups();
                result.Add(resourceType, unitsMap);
            }

            return result;
        }

        /// <summary>
        /// Same shape as UnitsPerResourceType, but for carbon factor amounts keyed by Guid.
        /// </summary>
        public IDictionary<ResourceType, IDictionary<Guid, decimal>> CarbonFactorsPerResourceType(IReadOnlyResourceUsage usage)
        {
            var resourceTypes = CommonConstants.NonGroupResourceTypes;
            
            var result = new Dictionary<ResourceType, IDictionary<Guid, decimal>>();

            foreach (var resourceType in resourceTypes)
            {
                var carbonFactorsMap = _resourceResultsByResourceId.Values
                    .Where(r => r.ResourceType == resourceType)
                    .Where(r => usage.Resources.Contains(r.Id))
                    .Where(r => r.CarbonFactorUsage?.Count > 0)
                    .Select(r => r.CarbonFactorUsage.ToDictionaryWithCapacity(k => k.Key, v => v.Value * usage.ResourceQuantities[r.Id]))
                    .MergeDecimalLookups();
                result.Add(resourceType, carbonFactorsMap);
            }

            return result;
        }
    }
}
