/*
 * Cache entry pairing a cost estimate line with its calculation result and an empty ResourceUsage
 * to be filled. It copies the parent estimate's EstimateRepresents and ParentQuantity when built,
 * so the parent's quantity must already be set. The constructor does not add the entry to its
 * parent; the caller must call the parent's Add.
 */
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocation
{
    public class CostEstimateLineResourceUsageCacheItem
    {
        public readonly EstimateRepresents EstimateRepresents;
        public readonly decimal? ParentScheduleQuantity;

        public CostEstimateLineResourceUsageCacheItem(ICostEstimateLine costEstimateLine, ICostEstimateLineCalculationResult costEstimateLineCalculationResult, CostEstimateResourceUsageCacheItem parent)
        {
            CostEstimateLine = costEstimateLine;
            CostEstimateLineCalculationResult = costEstimateLineCalculationResult;
            EstimateRepresents = parent.CostEstimate.EstimateRepresents;
            ParentScheduleQuantity = parent.ParentQuantity;
            // Each entry starts with its own fresh usage, so no two lines share one.
            ResourceUsage = new ResourceUsage();
        }

        public ICostEstimateLine CostEstimateLine { get; private set; }
        public ICostEstimateLineCalculationResult CostEstimateLineCalculationResult { get; private set; }
        public GroupResourceResourceUsageCacheItem GroupResourceUsage { get; internal set; }
        public ResourceUsage ResourceUsage { get; set; }
    }
}
