using System;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.Accumulators
{
    /// <summary>
    /// Provides a central interface for combining all the values needed for CodeAllocation Cost Calculator - CostEstimate/Group Resource/Matrix aggregates
    /// </summary>
    public interface ICostScheduleItemCodeAllocationValue:
        ICostEstimateCodeAllocationValueParent,
        IGroupResourceCodeAllocationValueParent,
        IMatrixItemCodeAllocationValueParent
    {
        /// <summary>
        /// A schedule item accumulator can parent a cost estimate, a group resource and a matrix
        /// item.
        /// </summary>
        int LineNumber { get; }
        Guid Id { get; }
        /// <summary>
        /// Null when the item has no quantity.
        /// </summary>
        decimal? Quantity { get; }
    }
}
