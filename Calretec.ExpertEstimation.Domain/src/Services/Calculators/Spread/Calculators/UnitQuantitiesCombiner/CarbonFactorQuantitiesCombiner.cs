/*
 * Builds the carbon factor quantities, keyed by Guid, that one spread item receives from its
 * spread result, for each resource type. There are four sources: hidden, overhead, and the
 * specifically allocated hidden and overhead factors. The two specifically allocated collections
 * are nested, with each value holding its own resource-type-to-lookup pairs. So they are first
 * flattened and summed into local per-resource-type dictionaries by SummariseCarbonFactors. Only
 * then does the loop over NonGroupResourceTypes collect whichever of the four lookups exist for a
 * type. It merges them with MergeDecimalLookups and adds the result to the item's
 * CalculationOutputResult.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadItemCalculators;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.UnitQuantitiesCombiner;

public class CarbonFactorQuantitiesCombiner : ICarbonFactorQuantitiesCombiner
{
    public void CombineItemCarbonFactorQuantitiesFromSpread(ISpreadItemCalculatorContext itemContext)
    {
        // Local summary of the specifically allocated hidden factors, summed across all nested
        // entries. It is built before the resource type loop because the loop reads from it.
        Dictionary<ResourceType, IDictionary<Guid, decimal>> specificallyAllocatedHiddenCarbonFactors = new();

        // When there are no specifically allocated hidden factors, this summary stays empty and
        // contributes no lookup below. For example, two nested entries for the same resource type
        // that carry Guid G with 2 and 3 leave G at 5 here.
        if (itemContext.SpreadResult.HiddenCarbonFactorsSpecificallyAllocated.Any())
            itemContext.SpreadResult.HiddenCarbonFactorsSpecificallyAllocated.Values
                       .SelectMany(x => x)
                       .ForEach(i => SummariseCarbonFactors(specificallyAllocatedHiddenCarbonFactors, i));

        // Same summary as above, built the same way from the specifically allocated overhead
        // factors.
        Dictionary<ResourceType, IDictionary<Guid, decimal>> specificallyAllocatedOverheadCarbonFactors = new();

        if (itemContext.SpreadResult.OverheadCarbonFactorsSpecificallyAllocated.Any())
            itemContext.SpreadResult.OverheadCarbonFactorsSpecificallyAllocated.Values
                       .SelectMany(x => x)
                       .ForEach(i => SummariseCarbonFactors(specificallyAllocatedOverheadCarbonFactors, i));

        // Every resource type in NonGroupResourceTypes gets an output entry, even when none of the
        // four sources has it; the merge then receives an empty list.
        foreach (ResourceType resourceType in CommonConstants.NonGroupResourceTypes)
        {
            List<IDictionary<Guid, decimal>> carbonFactorLookupsToMerge = new();

            // A source without this resource type is skipped rather than added as an empty lookup.
            if (itemContext.SpreadResult.HiddenCarbonFactors.TryGetValue(resourceType,
                    out IDictionary<Guid, decimal> hiddenCarbonFactors))
                carbonFactorLookupsToMerge.Add(hiddenCarbonFactors);

            if (itemContext.SpreadResult.OverheadCarbonFactors.TryGetValue(resourceType,
                    out IDictionary<Guid, decimal> overheadCarbonFactors))
                carbonFactorLookupsToMerge.Add(overheadCarbonFactors);

            if (specificallyAllocatedHiddenCarbonFactors.TryGetValue(resourceType,
                    out IDictionary<Guid, decimal> specificallyAllocatedHiddenCarbonFactor))
                carbonFactorLookupsToMerge.Add(specificallyAllocatedHiddenCarbonFactor);

            if (specificallyAllocatedOverheadCarbonFactors.TryGetValue(resourceType,
                    out IDictionary<Guid, decimal> specificallyAllocatedOverheadCarbonFactor))
                carbonFactorLookupsToMerge.Add(specificallyAllocatedOverheadCarbonFactor);

            // The merged lookup is written with Add, so this output lookup should not already hold
            // the resource type when this method runs.
            itemContext.CalculationOutputResult.CarbonFactorQuantitiesFromSpreadPerResourceType.Add(
                resourceType,
                carbonFactorLookupsToMerge.MergeDecimalLookups());
        }
    }

    /// <summary>
    /// The first dictionary seen for a resource type is stored as a copy, so later sums for that
    /// type do not write into the source dictionary in SpreadResult.
    /// </summary>
    private static void SummariseCarbonFactors(Dictionary<ResourceType, IDictionary<Guid, decimal>>
                                                   summarisedCarbonFactors,
        KeyValuePair<ResourceType, IDictionary<Guid, decimal>> sourceUnits)
    {
        // When the resource type is already summarised, each Guid is added into the stored copy:
        // existing keys are summed and new keys are inserted.
        if (summarisedCarbonFactors.TryGetValue(sourceUnits.Key,
                out IDictionary<Guid, decimal> summarisedCarbonFactor))
        {
            foreach (KeyValuePair<Guid, decimal> sourceCarbonFactor in sourceUnits.Value)
                if (summarisedCarbonFactor.ContainsKey(sourceCarbonFactor.Key))
                    summarisedCarbonFactor[sourceCarbonFactor.Key] += sourceCarbonFactor.Value;
                else
                    summarisedCarbonFactor.Add(sourceCarbonFactor.Key, sourceCarbonFactor.Value);
        }
        else
        {
            // Copying here keeps the later += in the branch above from writing into the source
            // dictionary.
            summarisedCarbonFactors.Add(sourceUnits.Key, new Dictionary<Guid, decimal>(sourceUnits.Value));
        }
    }
}
