/*
 * Does the same for unit quantities keyed by string as the carbon factor combiner does for
 * Guid-keyed factors. It takes a spread item's hidden, overhead and specifically allocated hidden
 * and overhead units. The nested specifically allocated units are first summed per resource type
 * and unit key into local dictionaries by SummariseUnits. Then, for each resource type in
 * NonGroupResourceTypes, the lookups present for that type are merged with MergeDecimalLookups.
 * The result is added to the item's UnitQuantitiesFromSpreadPerResourceType.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.UnitQuantitiesCombiner;

using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadItemCalculators;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

public class UnitQuantitiesCombiner : IUnitQuantitiesCombiner
{
    public void CombineItemUnitQuantitiesFromSpread(ISpreadItemCalculatorContext itemContext)
    {
        // Summed specifically allocated hidden units per resource type. It must be filled before
        // the loop below reads it.
        Dictionary<ResourceType, IDictionary<string, decimal>> specificallyAllocatedHiddenUnits = new();

        // For example, nested entries for one resource type that carry unit "m" with 4 and 6 end
        // here as "m" = 10.
        if (itemContext.SpreadResult.HiddenUnitsSpecificallyAllocated.Any())
            itemContext.SpreadResult.HiddenUnitsSpecificallyAllocated.Values
                       .SelectMany(i => i)
                       .ForEach(i => SummariseUnits(specificallyAllocatedHiddenUnits, i));

        // Summed specifically allocated overhead units, built the same way.
        Dictionary<ResourceType, IDictionary<string, decimal>> specificallyAllocatedOverheadUnits = new();

        if (itemContext.SpreadResult.OverheadUnitsSpecificallyAllocated.Any())
            itemContext.SpreadResult.OverheadUnitsSpecificallyAllocated.Values
                       .SelectMany(i => i)
                       .ForEach(i => SummariseUnits(specificallyAllocatedOverheadUnits, i));

        foreach (ResourceType resourceType in CommonConstants.NonGroupResourceTypes)
        {
            // This list holds the unit lookups for this resource type; up to four are added.
            List<IDictionary<string, decimal>> carbonFactorLookupsToMerge = new();

            // Resource types absent from a source add nothing, and a type found in no source still
            // gets an output entry merged from an empty list.
            if (itemContext.SpreadResult.HiddenUnits.ContainsKey(resourceType))
                carbonFactorLookupsToMerge.Add(itemContext.SpreadResult.HiddenUnits[resourceType]);

            if (itemContext.SpreadResult.OverheadUnits.ContainsKey(resourceType))
                carbonFactorLookupsToMerge.Add(itemContext.SpreadResult.OverheadUnits[resourceType]);

            if (specificallyAllocatedHiddenUnits.ContainsKey(resourceType))
                carbonFactorLookupsToMerge.Add(specificallyAllocatedHiddenUnits[resourceType]);

            if (specificallyAllocatedOverheadUnits.ContainsKey(resourceType))
                carbonFactorLookupsToMerge.Add(specificallyAllocatedOverheadUnits[resourceType]);

            // Add is used, so this output lookup should not already hold the resource type.
            itemContext.CalculationOutputResult.UnitQuantitiesFromSpreadPerResourceType.Add(
                resourceType,
                carbonFactorLookupsToMerge.MergeDecimalLookups());
        }
    }

    /// <summary>
    /// The first source dictionary for a resource type is kept as a copy and then added to, so
    /// that source in SpreadResult is not changed.
    /// </summary>
    private void SummariseUnits(Dictionary<ResourceType, IDictionary<string, decimal>> summarisedUnits,
        KeyValuePair<ResourceType, IDictionary<string, decimal>> sourceUnits)
    {
        // An existing summary for the resource type is updated in place, keyed by unit string,
        // summing matches and inserting new keys.
        if (summarisedUnits.ContainsKey(sourceUnits.Key))
        {
            IDictionary<string, decimal> summarisedUnit = summarisedUnits[sourceUnits.Key];

            foreach (KeyValuePair<string, decimal> sourceUnit in sourceUnits.Value)
                if (summarisedUnit.ContainsKey(sourceUnit.Key))
                    summarisedUnit[sourceUnit.Key] += sourceUnit.Value;
                else
                    summarisedUnit.Add(sourceUnit.Key, sourceUnit.Value);
        }
        else
        {
            // A copy is stored so that later additions do not change the SpreadResult dictionary.
            summarisedUnits.Add(sourceUnits.Key, new Dictionary<string, decimal>(sourceUnits.Value));
        }
    }
}
