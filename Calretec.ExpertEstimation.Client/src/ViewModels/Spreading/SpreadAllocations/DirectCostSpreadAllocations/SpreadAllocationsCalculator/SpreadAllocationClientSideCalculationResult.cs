/*
 * Holds one item's client-side spread allocation figures, with values keyed by the id of each item
 * it is allocated to.
 */
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Client.ViewModels.Spreading.SpreadAllocations.DirectCostSpreadAllocations.SpreadAllocationsCalculator;

public class SpreadAllocationClientSideCalculationResult
{
    public SpreadAllocationClientSideCalculationResult()
    {
        // Starts empty rather than null so callers can add entries straight away.
        AllocatedValuesByAllocatedItemId = new Dictionary<Guid, decimal?>();
    }
    public Guid Id { get; set; }
    public decimal? AllocatedValue { get; set; }
    public decimal? OtherAllocatedValue { get; set; }
    public decimal? TotalAllocatedValue { get; set; }
    public Dictionary<Guid, decimal?> AllocatedValuesByAllocatedItemId { get; set; }
}
