/*
 * Merges and scales spread-result totals held in nested dictionaries keyed by resource type,
 * source id, unit string or carbon factor id. The Add methods change their target in place. At
 * each level an existing key is merged by calling the next level down, and a new key gets the
 * incoming value or inner dictionary as is. The Combine overloads build a new dictionary over the
 * fixed non-group resource types, and ApplyFactorToResourceTypeValues returns a scaled copy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Domain.Entities.SpreadResultsAggregate;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread
{
    public static class ProjectSpreadResultExtensions
    {
        /// <summary>
        /// Sums additionalValues into resourceTypeTotals for each resource type. For an existing
        /// key a null on either side counts as zero, so the result is never null. A new key is
        /// added with its value unchanged, which may be null. Example: {A: null} plus {A: 5, B:
        /// null} gives {A: 5, B: null}. A null argument on either side makes the call do nothing.
        /// </summary>
        public static void AddResourceTypeValue(
            this IDictionary<ResourceType, decimal?> resourceTypeTotals,
            IDictionary<ResourceType, decimal?> additionalValues)
        {
            if (additionalValues == null || resourceTypeTotals == null) return;

            foreach (var item in additionalValues)
                if (resourceTypeTotals.ContainsKey(item.Key))
                    resourceTypeTotals[item.Key] = resourceTypeTotals[item.Key].GetValueOrDefault() +
                                                   item.Value.GetValueOrDefault();
                else
                    resourceTypeTotals.Add(item.Key, item.Value);
        }

        /// <summary>
        /// Merges per source id. An id already present has its inner totals summed through
        /// AddResourceTypeValue. A new id gets the inner dictionary from additionalValues itself,
        /// with no copy made here, so later merges under that id write into that same dictionary
        /// object.
        /// </summary>
        public static void AddResourceTypeValueBySourceId(this IDictionary<Guid, IDictionary<ResourceType, decimal?>>
            resourceTypeTotalsBySourceId, IDictionary<Guid, IDictionary<ResourceType, decimal?>> additionalValues)
        {
            if (resourceTypeTotalsBySourceId == null || additionalValues == null) return;
            foreach (var item in additionalValues)
                if (resourceTypeTotalsBySourceId.ContainsKey(item.Key))
                    resourceTypeTotalsBySourceId[item.Key].AddResourceTypeValue(item.Value);
                else
                    resourceTypeTotalsBySourceId.Add(item.Key, item.Value);
        }

        /// <summary>
        /// Uses the same per-source-id merge, going down through AddResourceTypeUnitValues to sums
        /// for each unit string.
        /// </summary>
        public static void AddResourceTypeUnitValueBySourceId(
            this IDictionary<Guid, IDictionary<ResourceType, IDictionary<string, decimal>>> resourceTypeUnitsBySourceId,
            IDictionary<Guid, IDictionary<ResourceType, IDictionary<string, decimal>>> additionalValues)
        {
            if (resourceTypeUnitsBySourceId == null || additionalValues == null) return;

            foreach (var item in additionalValues)
                if (resourceTypeUnitsBySourceId.ContainsKey(item.Key))
                    resourceTypeUnitsBySourceId[item.Key].AddResourceTypeUnitValues(item.Value);
                else
                    resourceTypeUnitsBySourceId.Add(item.Key, item.Value);
        }

        /// <summary>
        /// Three-level merge by source id, then resource type, then carbon factor id; the decimals
        /// at the bottom are summed by AddCarbonFactorValues.
        /// </summary>
        public static void AddResourceTypeCarbonFactorValueBySourceId(
            this IDictionary<Guid, IDictionary<ResourceType, IDictionary<Guid, decimal>>>
                resourceTypeCarbonFactorsBySourceId,
            IDictionary<Guid, IDictionary<ResourceType, IDictionary<Guid, decimal>>> additionalValues)
        {
            if (resourceTypeCarbonFactorsBySourceId == null || additionalValues == null) return;

            foreach (var item in additionalValues)
                if (resourceTypeCarbonFactorsBySourceId.TryGetValue(item.Key, out var value))
                    value.AddResourceTypeCarbonFactorValues(item.Value);
                else
                    resourceTypeCarbonFactorsBySourceId.Add(item.Key, item.Value);
        }

        public static void AddResourceTypeUnitValues(this IDictionary<ResourceType, IDictionary<string, decimal>>
            resourceTypeUnits, IDictionary<ResourceType, IDictionary<string, decimal>> additionalValues)
        {
            if (resourceTypeUnits == null || additionalValues == null) return;
            foreach (var item in additionalValues)
                if (resourceTypeUnits.ContainsKey(item.Key))
                    resourceTypeUnits[item.Key].AddUnitValues(item.Value);
                else
                    resourceTypeUnits.Add(item.Key, item.Value);
        }
        /// <summary>
        /// Unlike AddResourceTypeValue, the values are non-nullable, so existing keys add directly.
        /// Decimal addition throws OverflowException rather than wrapping when a sum passes
        /// decimal.MaxValue.
        /// </summary>
        public static void AddUnitValues(this IDictionary<string, decimal> unitValues, IDictionary<string, decimal> additionalValues)
        {
            if (unitValues == null || additionalValues == null) return;
            foreach (var item in additionalValues)
                if (unitValues.ContainsKey(item.Key))
                    unitValues[item.Key] = unitValues[item.Key] + item.Value;
                else
                    unitValues[item.Key] = item.Value;
        }

        public static void AddResourceTypeCarbonFactorValues(
            this IDictionary<ResourceType, IDictionary<Guid, decimal>> resourceTypeUnits,
            IDictionary<ResourceType, IDictionary<Guid, decimal>> additionalValues)
        {
            if (resourceTypeUnits == null || additionalValues == null) return;

            foreach (var item in additionalValues)
                if (resourceTypeUnits.ContainsKey(item.Key))
                    resourceTypeUnits[item.Key].AddCarbonFactorValues(item.Value);
                else
                    resourceTypeUnits.Add(item.Key, item.Value);
        }

        public static void AddCarbonFactorValues(this IDictionary<Guid, decimal> carbonFactorValues,
            IDictionary<Guid, decimal> additionalValues)
        {
            if (carbonFactorValues == null || additionalValues == null) return;

            foreach (var item in additionalValues)
                if (carbonFactorValues.ContainsKey(item.Key))
                    carbonFactorValues[item.Key] += item.Value;
                else
                    carbonFactorValues[item.Key] = item.Value;
        }

        /// <summary>
        /// Builds a new dictionary whose keys are exactly CommonConstants.NonGroupResourceTypes;
        /// input keys outside that set are dropped, and no input is changed. Null dictionaries in
        /// the sequence are skipped. Sum over decimal? ignores nulls and gives 0 when nothing
        /// matches. Example: [{A: 1, B: null}, null, {A: 2}] gives A = 3, B = 0, and 0 for every
        /// other listed type.
        /// </summary>
        public static IDictionary<ResourceType, decimal?> CombineResourceTypeTotalCollections(
            this IEnumerable<IDictionary<ResourceType, decimal?>> resourceTypeTotalsCollection)
        {
            var delimitedResourceTypes = CommonConstants.NonGroupResourceTypes;

            // A null sequence still yields every listed type, each set to zero.
            return resourceTypeTotalsCollection == null
                ? delimitedResourceTypes.ToDictionary(type => type, type => new decimal?(decimal.Zero))
                : delimitedResourceTypes.ToDictionary(type => type,
                    type => resourceTypeTotalsCollection
                        .Where(t => t != null && t.ContainsKey(type))
                        .Sum(r => r[type])
                );
        }
        /// <summary>
        /// This non-nullable overload has the same key set, null handling and summing, and returns
        /// the result as read-only.
        /// </summary>
        public static IReadOnlyDictionary<ResourceType, decimal> CombineResourceTypeTotalCollections(
            this IEnumerable<IReadOnlyDictionary<ResourceType, decimal>> resourceTypeTotalsCollection)
        {
            var delimitedResourceTypes = CommonConstants.NonGroupResourceTypes;

            return resourceTypeTotalsCollection == null
                ? delimitedResourceTypes.ToDictionary(type => type, type => decimal.Zero)
                : delimitedResourceTypes.ToDictionary(type => type,
                    type => resourceTypeTotalsCollection
                        .Where(t => t != null && t.ContainsKey(type))
                        .Sum(r => r[type])
                );
        }

        public static IDictionary<ResourceType, decimal?>
            ApplyFactorToResourceTypeValues(
                this IDictionary<ResourceType, decimal?> resourceTypeTotalsCollection, decimal factor)
        {
            // Returns a new dictionary, or null for null input. A null value stays null because
            // lifted decimal multiplication yields null. Example: factor 0.5 on {A: 10, B: null}
            // gives {A: 5, B: null}.
            return resourceTypeTotalsCollection?.ToDictionary(r=>r.Key, v => factor * v.Value);
        }

    }
}
