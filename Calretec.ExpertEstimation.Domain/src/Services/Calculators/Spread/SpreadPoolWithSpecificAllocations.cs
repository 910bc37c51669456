/*
 * Pairs a general spread pool with a specific allocations pool under the same name. It records a
 * snapshot of the pool's per-resource-type totals, both with and without the specifically
 * allocated part. SetInitialPoolResourceTypeTotals must run after the pools are filled and before
 * InitialTotalValue is read, because the snapshot properties stay null until then.
 */
using System.Collections.Generic;
using System.Linq;

using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread
{
    public class SpreadPoolWithSpecificAllocations : ISpreadPoolWithSpecificAllocations
    {
        public SpreadPoolWithSpecificAllocations(string poolName)
        {
            Pool = new SpreadPool(poolName);
            SpecificAllocationPool = new SpecificAllocationsPool(poolName);
        }

        public ISpreadPool Pool { get; private set; }

        public ISpecificAllocationsPool SpecificAllocationPool { get; private set; }

        public IReadOnlyDictionary<ResourceType, decimal> InitialPoolResourceTypeTotals { get; private set; }

        public IReadOnlyDictionary<ResourceType, decimal> InitialPoolResourceTypeTotalsExcludingAllocations { get; private set; }

        public IReadOnlyDictionary<ResourceType, IDictionary<string, decimal>> PoolUnitsPerResourceType { get; set; }

        public IReadOnlyDictionary<string, decimal> PoolUnits
        {
            // Units from every resource type are merged on each read, so PoolUnitsPerResourceType
            // has to be set first.
            get { return PoolUnitsPerResourceType.Values.Merge().AsReadOnly(); }
        }

        public void SetInitialPoolResourceTypeTotals()
        {
            InitialPoolResourceTypeTotals = Pool.ResourceTypeTotals
                .ToDictionary(k => k.Key, v => v.Value);
            // Subtracts the allocated amount for each type. For example, Labour at 100 in the pool
            // with 30 allocated gives 70.
            InitialPoolResourceTypeTotalsExcludingAllocations = Pool.ResourceTypeTotals
                .ToDictionary(k => k.Key, v => v.Value - SpecificAllocationPool.ResourceTypeTotals[v.Key]);
        }
        
        public decimal InitialTotalValue
        {
            get { return InitialPoolResourceTypeTotals.Values.Sum(); }
        }
    }
}
