using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.Accumulators
{
    /// <summary>
    /// Provides a central interface for combining all the values needed for CodeAllocation Cost Calculator - CostEstimate aggregates
    /// </summary>
    public interface ICostEstimateCodeAllocationValue :
        ICostEstimateLineCodeAllocationValueParent
    {
        /// <summary>
        /// Line accumulators keyed by line number.
        /// </summary>
        IDictionary<int, ICostEstimateLineCodeAllocationValue> Lines { get; }
    }
}
