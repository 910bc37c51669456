/*
 * Turns carbon profile allocations into per-factor carbon figures keyed by Guid.
 * CalculateBaseResourceUsage sums each allocated profile's factor values, scaled by the allocation
 * multiplier. The sums go into entries per factor id, per optional group id, and an overall total
 * under CarbonConstants.CarbonFactorTotalId. CalculateItemUsage then merges those per-resource
 * dictionaries across the resources an item uses, passing each resource's quantity along.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Resource
{
    /// <summary>
    /// Centralises calculation of carbon factors
    /// </summary>
    public sealed class CarbonFactorCalculator : ICarbonFactorCalculator
    {
        public Dictionary<Guid, decimal> CalculateBaseResourceUsage(Guid resourceId, string resourceName, ICarbonProfileAllocation[] resourceCarbonProfileAllocations,
            IDictionary<Guid, ICarbonProfile> carbonProfilesById, IDictionary<Guid, Guid> carbonFactorGroupingByFactorId, int noOfCarbonFactors)
            {
            // No allocations or no configured factors yield an empty dictionary, not null.
            if (resourceCarbonProfileAllocations.Length == 0)
                return new Dictionary<Guid, decimal>();

            if (noOfCarbonFactors == 0)
                return new Dictionary<Guid, decimal>();

            // need one additional capacity to store the overall total
            var carbonFactorUsage = new Dictionary<Guid, decimal>(checked(noOfCarbonFactors + 1));

            var total = 0m;

            foreach (var allocation in resourceCarbonProfileAllocations)
                {
                // Every allocation must reference a known profile; a missing one aborts the whole
                // calculation.
                if (!carbonProfilesById.TryGetValue(allocation.CarbonProfileId, out var carbonProfile))
                    {
                    throw new ExpertEstimationException(
                        $"Resource Id: {resourceId}, Resource Name {resourceName} has no matching carbon profile for allocation {allocation}");
                    }

                foreach (var value in carbonProfile.FactorValues.Values)
                    {
                    // Factors with no value are skipped entirely and add nothing to the total.
                    if (value.Value == null)
                        continue;

                    // When the factor is not yet present, current stays 0.
                    carbonFactorUsage.TryGetValue(value.CarbonFactorId, out var current);
                    var factor = GetCarbonProfileFactorValue(allocation, value.Value.Value);

                    carbonFactorUsage[value.CarbonFactorId] = current + factor;

                    // The total sums factor contributions only, so the group entries below are not
                    // counted twice.
                    total += factor;

                    // Grouping is optional. Group ids share the dictionary with factor ids, so a
                    // group entry collects every factor mapped to it, and the dictionary may grow
                    // past its initial capacity.
                    if (carbonFactorGroupingByFactorId != null &&
                        carbonFactorGroupingByFactorId.TryGetValue(value.CarbonFactorId, out var carbonFactorGroupId))
                        {
                        carbonFactorUsage.TryGetValue(carbonFactorGroupId, out var currentGroupingValue);
                        carbonFactorUsage[carbonFactorGroupId] = currentGroupingValue + factor;
                        }
                    }
                }

            // The total key is added only when non-zero, so factors that cancel out leave no total
            // entry.
            if (total != 0)
                carbonFactorUsage[CarbonConstants.CarbonFactorTotalId] = total;

            return carbonFactorUsage;
            }

        public Dictionary<Guid, decimal> CalculateItemUsage(ResourceUsage resourceUsage,
            IDictionary<Guid, IResourceCalculationResultSummary> calculatedResourcesById)
            {
            // Stays null, and is returned as null, when no used resource has carbon usage.
            Dictionary<Guid, decimal> result = null;

            foreach (var (id, quantity) in resourceUsage.ResourceQuantities)
                {
                if (!calculatedResourcesById.TryGetValue(id, out var calculatedResource))
                    continue;

                if (calculatedResource.CarbonFactorUsage == null || calculatedResource.CarbonFactorUsage.Count == 0)
                    continue;

                // Group resources are skipped; the cast throws if a summary does not implement
                // IResourceForAccumulatingUsage.
                if (((IResourceForAccumulatingUsage)calculatedResource).ResourceType == ResourceType.Group)
                    continue;

                // Sized from the usage count of the first contributing resource.
                if (result == null)
                    result = new Dictionary<Guid, decimal>(calculatedResource.CarbonFactorUsage.Count);

                result.MergeDecimalLookups(calculatedResource.CarbonFactorUsage, quantity);
                }

            return result;
            }

        /// <summary>
        /// A null multiplier leaves the value unchanged; otherwise, for example, value 2.5 with
        /// multiplier 4 gives 10, and a multiplier of 0 gives 0.
        /// </summary>
        private static decimal GetCarbonProfileFactorValue(ICarbonProfileAllocation allocation,  decimal factorValue)
            {
            if (allocation.Multiplier == null)
                return factorValue;

            return factorValue * (allocation.Multiplier ?? 1);
            }
        }
    }
