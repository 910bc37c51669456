/*
 * Pairs a main spread pool with a pool of specific allocations and keeps the resource type totals
 * from initialisation that exclude those allocations, on top of the unit totals it inherits.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread
{
    using System;
    using System.Collections.Generic;

    using Calretec.ExpertEstimation.Enums;

    public interface ISpreadPoolWithSpecificAllocations : ISpreadPoolWithUnitTotals
    {
        ISpreadPool Pool { get; }
        
        ISpecificAllocationsPool SpecificAllocationPool { get; }

        /// <summary>
        /// Resource Type Totals at Spreadpool initalisation
        /// </summary>
        IReadOnlyDictionary<ResourceType, decimal> InitialPoolResourceTypeTotalsExcludingAllocations { get; }
    }
}
