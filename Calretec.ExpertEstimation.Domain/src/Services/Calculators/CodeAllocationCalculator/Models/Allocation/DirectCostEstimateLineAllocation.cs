/*
 * Allocation for a direct cost estimate line that takes the caller's type but keeps the base
 * default percent of one.
 */
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces.CodeSets;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.Allocation
{
    public class DirectCostEstimateLineAllocation : CodeAllocation
    {
        public DirectCostEstimateLineAllocation(ICode code, CodeAllocationType type)
            : base(code, type)
        {
        }
    }
}
