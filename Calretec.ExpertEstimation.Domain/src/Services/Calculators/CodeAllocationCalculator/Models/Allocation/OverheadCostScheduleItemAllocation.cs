using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces.CodeSets;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.Allocation
{
    /// <summary>
    /// Defines the allocation of a <see cref="ICode"/> to a <see cref="Entities.CostSchedulesAggregate.CostScheduleItemEntity.CostScheduleItem"/>
    /// </summary>
    public class OverheadCostScheduleItemAllocation : CodeAllocation
    {
        /// <summary>
        /// Unlike the line allocations, the caller supplies the percent, so the allocated share of
        /// a schedule item can be less than the whole.
        /// </summary>
        public OverheadCostScheduleItemAllocation(ICode code, CodeAllocationType type, decimal percent)
            : base(code, type, percent)
        {
        }
    }
}
