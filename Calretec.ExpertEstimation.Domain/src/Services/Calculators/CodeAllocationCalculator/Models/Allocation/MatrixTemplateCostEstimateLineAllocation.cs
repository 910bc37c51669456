using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces.CodeSets;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.Allocation
{
    /// <summary>
    /// Defines the allocation of a <see cref="ICode"/> to a <see cref="Entities.CostEstimatesAggregate.GroupResourceEntity.GroupResource"/>
    /// </summary>
    public class MatrixTemplateCostEstimateLineAllocation : CodeAllocation
    {
        /// <summary>
        /// The allocation always carries a factor of one, so the whole value of the code is applied
        /// to the line with no scaling.
        /// </summary>
        public MatrixTemplateCostEstimateLineAllocation(ICode code)
            : base(code, CodeAllocationType.MatrixTemplateCostEstimateLineAllocation, decimal.One)
        {
        }
    }
}
