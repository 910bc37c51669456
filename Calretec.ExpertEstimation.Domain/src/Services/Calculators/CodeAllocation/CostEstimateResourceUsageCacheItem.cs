/*
 * Cache entry for a cost estimate that holds its line entries keyed by line number. Only the
 * estimate is set on construction. The calculation result and ParentQuantity are left for the
 * caller, and ParentQuantity must be set before line entries read it.
 */
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocation
{
    public class CostEstimateResourceUsageCacheItem
    {
        public CostEstimateResourceUsageCacheItem(ICostEstimate costEstimate)
        {
            CostEstimate = costEstimate;
            Lines = new Dictionary<int, CostEstimateLineResourceUsageCacheItem>(costEstimate.Lines.Count());
        }

        public ICostEstimate CostEstimate { get; set; }
        public ICostEstimateCalculationResult CostEstimateCalculationResult { get; set; }
        public decimal? ParentQuantity { get; set; }
        public IDictionary<int, CostEstimateLineResourceUsageCacheItem> Lines { get; private set; }

        public void Add(CostEstimateLineResourceUsageCacheItem child)
        {
            // A line with a number already present replaces the stored entry.
            Lines[child.CostEstimateLine.LineNumber] = child;
        }
    }
}
