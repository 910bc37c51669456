/*
 * Pairs a general spread pool with a specific allocations pool under the same name. It also holds
 * per-resource-type unit and carbon factor lookups for the pool. SetInitialPoolResourceTypeTotals
 * takes a snapshot of the pool's totals, both in full and less the specific allocations. The two
 * Initial properties, and so InitialTotalValue, are unset until that method has been called.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Pools;

using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

public class SpreadPoolWithSpecificAllocations : ISpreadPoolWithSpecificAllocations
{
    public SpreadPoolWithSpecificAllocations(string poolName)
    {
        Pool = new SpreadPool(poolName);
        SpecificAllocationPool = new SpecificAllocationsPool(poolName);

        // Both lookups start empty and can later be replaced through their public setters.
        PoolUnitsPerResourceType = new Dictionary<ResourceType, IDictionary<string, decimal>>();
        PoolCarbonFactorsPerResourceType = new Dictionary<ResourceType, IDictionary<Guid, decimal>>();
    }

    public ISpreadPool Pool { get; }
    public ISpecificAllocationsPool SpecificAllocationPool { get; }

    public IReadOnlyDictionary<ResourceType, decimal> InitialPoolResourceTypeTotals { get; private set; }
    public IReadOnlyDictionary<ResourceType, decimal> InitialPoolResourceTypeTotalsExcludingAllocations { get; private set; }

    public IReadOnlyDictionary<ResourceType, IDictionary<string, decimal>> PoolUnitsPerResourceType { get; set; }
    public IReadOnlyDictionary<ResourceType, IDictionary<Guid, decimal>> PoolCarbonFactorsPerResourceType { get; set; }

    /// <summary>
    /// This is recomputed on every read by merging the unit lookups of all resource types into one
    /// string-keyed lookup.
    /// </summary>
    public IReadOnlyDictionary<string, decimal> PoolUnits =>
        PoolUnitsPerResourceType.Values
                        .MergeDecimalLookups()
                        .AsReadOnly();

    public void SetInitialPoolResourceTypeTotals()
    {
        // ToDictionary builds a new dictionary, so later changes to Pool.ResourceTypeTotals do not
        // alter this snapshot.
        InitialPoolResourceTypeTotals = Pool.ResourceTypeTotals
                                            .ToDictionary(k => k.Key, v => v.Value);

        // Each type's pool total minus the specific allocation total for the same type. For
        // example, pool Labour 100 with allocations 30 gives 70. Every resource type in the pool's
        // totals is looked up in the allocation totals by indexer.
        InitialPoolResourceTypeTotalsExcludingAllocations = Pool.ResourceTypeTotals
                                                                .ToDictionary(k => k.Key,
                                                                              v => v.Value -
                                                                                   SpecificAllocationPool.ResourceTypeTotals[
                                                                                       v.Key]);
    }

    /// <summary>
    /// The sum across resource types of the full initial totals, not the totals excluding
    /// allocations.
    /// </summary>
    public decimal InitialTotalValue => InitialPoolResourceTypeTotals.Values.Sum();
}
