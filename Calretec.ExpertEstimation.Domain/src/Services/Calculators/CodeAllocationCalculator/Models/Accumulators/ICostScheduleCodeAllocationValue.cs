using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.Accumulators
{
    /// <summary>
    /// Provides a central interface for combining all the values needed for CodeAllocation Cost Calculator - CostSchedule aggregate
    /// </summary>
    public interface ICostScheduleCodeAllocationValue :
        ICostScheduleItemCodeAllocationValueParent
    {
        /// <summary>
        /// Item accumulators keyed by line number.
        /// </summary>
        IDictionary<int, ICostScheduleItemCodeAllocationValue> Items { get; }
    }
}
