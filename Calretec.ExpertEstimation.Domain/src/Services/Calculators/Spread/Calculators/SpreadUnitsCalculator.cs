/*
 * Scales a pool's per-resource-type units by the share of the pool being spread and writes the
 * scaled units into the dictionary that the second delegate returns for the result. Two delegates
 * pick which value and unit dictionaries of the result are read and written. The default mode uses
 * one ratio for every type: the summed spread values over the pool total excluding allocations.
 * ResourceTypeContent mode works out a separate ratio for each type.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Pools;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators
{
    public class SpreadUnitsCalculator : ISpreadUnitsCalculator
    {

        public void CalculateSpreadPoolUnits(IItemSpreadResult result, 
            System.Func<IItemSpreadResult, 
                IDictionary<ResourceType, decimal?>> spreadValueByResourceType, 
            System.Func<IItemSpreadResult, 
                IDictionary<ResourceType, 
                    IDictionary<string, decimal>>> spreadUnitsByResourceType, 
        ISpreadPoolWithSpecificAllocations pool, SpreadCalculationType spreadType)
        {
            var unitsByResourceType = spreadValueByResourceType(result);
            var unitsDictionary = spreadUnitsByResourceType(result);

            // Default mode keeps these two sums for every type; null spread values count as zero.
            var unitTotal = pool.InitialPoolResourceTypeTotalsExcludingAllocations.Values.Sum();
            var spreadUnits = unitsByResourceType.Values.Sum().GetValueOrDefault();

            foreach (var resourceType in unitsByResourceType)
            {
                // For PMC10ISF spreading the ratio is worked out per resource type: a zero pool
                // total gives the type no units, and a zero or null value gives it zero units.
                if (spreadType == SpreadCalculationType.ResourceTypeContent)
                {
                    unitTotal = pool.InitialPoolResourceTypeTotals[resourceType.Key];

                    spreadUnits = resourceType.Value.GetValueOrDefault();
                }

                //Avoid DivideByZero
                if (unitTotal.IsApproxZero())
                {
                    unitsDictionary[resourceType.Key] = new Dictionary<string, decimal>();
                    continue;
                }

                // Example: pool total 200 and spread 50 give 0.25, so a unit of 40 becomes 10.
                var typePercentage = spreadUnits / unitTotal;
                unitsDictionary[resourceType.Key] = pool.PoolUnitsPerResourceType[resourceType.Key].ToDictionary(k => k.Key, v => v.Value * typePercentage);
            }

        }
    }
}
