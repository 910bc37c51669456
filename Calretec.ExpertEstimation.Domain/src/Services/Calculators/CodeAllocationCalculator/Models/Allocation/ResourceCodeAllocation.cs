using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces.CodeSets;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.Allocation
{
    /// <summary>
    /// Defines the allocation of a <see cref="ICode"/> to a <see cref="Entities.CostEstimatesAggregate.GroupResourceEntity.GroupResource"/>
    /// </summary>
    public class ResourceCodeAllocation : CodeAllocation
    {
        /// <summary>
        /// A resource code is always allocated at a factor of one and always uses the resource
        /// allocation type.
        /// </summary>
        public ResourceCodeAllocation(ICode code)
            : base(code, CodeAllocationType.ResourceCodeAllocation, decimal.One)
        {
        }
    }
}
