/*
 * Allocation for a resource code that counts as both cost and income, so IsCost and IsIncome are
 * both true, at percent 1.0.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocation
{
    using Calretec.ExpertEstimation.Enums;
    using Calretec.ExpertEstimation.Interfaces;
    using Calretec.ExpertEstimation.Interfaces.CodeSets;

    public class ResourceCodeAllocation : CodeAllocation
    {
        public ResourceCodeAllocation(ICode code) 
            : base(code, CodeAllocationType.CostAndIncome, 1.0M)
        {
        }
    }
}
