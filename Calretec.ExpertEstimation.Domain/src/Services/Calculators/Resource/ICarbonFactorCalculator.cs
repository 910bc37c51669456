/*
 * Produces carbon factor values as dictionaries keyed by Guid. One method works for a base
 * resource from its carbon profile allocations and profile lookups, the other for an item from its
 * resource usage.
 */
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Resource
{
    public interface ICarbonFactorCalculator
    {
        Dictionary<Guid, decimal> CalculateBaseResourceUsage(
            Guid resourceId,
            string resourceName,
            ICarbonProfileAllocation[] resourceCarbonProfileAllocations,
            IDictionary<Guid, ICarbonProfile> carbonProfilesById,
            IDictionary<Guid, Guid> carbonFactorGroupingByFactorId,
            int noOfCarbonFactors);

        /// <summary>
        /// The item variant takes the calculated resource summaries by id as its only lookup.
        /// </summary>
        Dictionary<Guid, decimal> CalculateItemUsage(
            ResourceUsage resourceUsage,
            IDictionary<Guid, IResourceCalculationResultSummary> calculatedResourcesById);
    }
}
