using System;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.Accumulators
{
    /// <summary>
    /// Provides a central interface for combining all the values needed for CodeAllocation Cost Calculator - Code aggregate
    /// </summary>
    public interface ICodeCodeAllocationValue :
        ICostScheduleCodeAllocationValueParent
    {
        /// <summary>
        /// Accumulated values for one code, split into direct and overhead cost schedule usage.
        /// </summary>
        Guid Id { get; }
        Guid ParentId { get; }
        ICostScheduleCodeAllocationValue DirectCostScheduleUsage { get; }
        ICostScheduleCodeAllocationValue OverheadCostScheduleUsage { get; }
    }
}
