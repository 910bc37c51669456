/*
 * Pairs a plain pool with a specific allocations pool. It exposes initial per-ResourceType totals
 * with and without allocations, an initial total value, settable unit and carbon-factor maps per
 * ResourceType, and a PoolUnits map keyed by string. SetInitialPoolResourceTypeTotals is its one
 * method.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Pools
{
    public interface ISpreadPoolWithSpecificAllocations
    {
        ISpreadPool Pool { get; }
        ISpecificAllocationsPool SpecificAllocationPool { get; }
        IReadOnlyDictionary<ResourceType, decimal> InitialPoolResourceTypeTotalsExcludingAllocations { get; }
        IReadOnlyDictionary<ResourceType, decimal> InitialPoolResourceTypeTotals { get; }
        IReadOnlyDictionary<ResourceType, IDictionary<string, decimal>> PoolUnitsPerResourceType { get; set; }
        IReadOnlyDictionary<ResourceType, IDictionary<Guid, decimal>> PoolCarbonFactorsPerResourceType { get; set; }
        IReadOnlyDictionary<string, decimal> PoolUnits { get; }
        void SetInitialPoolResourceTypeTotals();
        decimal InitialTotalValue { get; }
    }
}
