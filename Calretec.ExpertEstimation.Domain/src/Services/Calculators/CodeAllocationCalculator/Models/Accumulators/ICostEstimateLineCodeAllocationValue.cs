using Calretec.ExpertEstimation.Interfaces;
using System;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.Accumulators
{
    /// <summary>
    /// Provides a central interface for combining all the values needed for CodeAllocation Cost Calculator - CostEstimateLine aggregate
    /// </summary>
    /// <remarks>
    /// Also includes Income handling.
    /// </remarks>
    public interface ICostEstimateLineCodeAllocationValue :
        IGroupResourceCodeAllocationValueParent
    {
        /// <summary>
        /// Accumulator for one estimate line; it may hold a matrix item usage below it.
        /// </summary>
        int LineNumber { get; }
        Guid Id { get; }
        IMatrixItemCodeAllocationValue MatrixItemCostEstimateUsage { get; }

        void SetUsage(IMatrixItemCodeAllocationValue matrixItemUsage);
    }
}
