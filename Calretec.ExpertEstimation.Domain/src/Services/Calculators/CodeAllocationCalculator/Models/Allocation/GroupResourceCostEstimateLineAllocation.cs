/*
 * Allocation for a group resource cost estimate line, fixed to the Cost type with the base default
 * percent of one.
 */
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces.CodeSets;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.Allocation
{
    public class GroupResourceCostEstimateLineAllocation : CodeAllocation
    {
        public GroupResourceCostEstimateLineAllocation(ICode code)
            : base(code, CodeAllocationType.Cost)
        {
        }
    }
}
