namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.Accumulators
{
    /// <summary>
    /// Provides a central interface for combining all the values needed for code calculations regarding CostSchedule items.
    /// </summary>
    public interface ICostScheduleItemCodeAllocationValueParent : ICodeAllocationValueAccumulator
    {
        /// <summary>
        /// Adds a child item accumulator to this schedule.
        /// </summary>
        void Add(ICostScheduleItemCodeAllocationValue child);
    }
}
