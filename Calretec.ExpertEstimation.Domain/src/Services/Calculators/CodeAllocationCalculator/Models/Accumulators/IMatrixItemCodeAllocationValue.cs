using System;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.Accumulators
{
    /// <summary>
    /// Provides a central interface for combining all the values needed for CodeAllocation Cost Calculator - MatrixItem aggregate
    /// </summary>
    public interface IMatrixItemCodeAllocationValue :
        ICostEstimateCodeAllocationValueParent
    {
        /// <summary>
        /// Identifies the matrix this item belongs to.
        /// </summary>
        Guid MatrixId { get; }
    }
}
