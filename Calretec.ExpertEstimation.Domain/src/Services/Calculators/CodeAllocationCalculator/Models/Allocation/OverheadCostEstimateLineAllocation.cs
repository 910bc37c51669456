using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces.CodeSets;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.Allocation
{
    /// <summary>
    /// Defines the allocation of a <see cref="ICode"/> to a <see cref="Entities.CostEstimatesAggregate.GroupResourceEntity.GroupResource"/>
    /// </summary>
    public class OverheadCostEstimateLineAllocation : CodeAllocation
    {
        /// <summary>
        /// The type is passed in by the caller, but the factor is always one, so the whole value is
        /// allocated.
        /// </summary>
        public OverheadCostEstimateLineAllocation(ICode code, CodeAllocationType type)
            : base(code, type, decimal.One)
        {
        }
    }
}
