/*
 * Allocation for a direct cost estimate line: the caller picks the code and allocation type, while
 * the percent is always fixed at 1.0.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocation
{
    using Calretec.ExpertEstimation.Enums;
    using Calretec.ExpertEstimation.Interfaces;
    using Calretec.ExpertEstimation.Interfaces.CodeSets;

    public class DirectCostEstimateLineAllocation : CodeAllocation
    {
        public DirectCostEstimateLineAllocation(ICode code, CodeAllocationType type) : base(code, type, 1.0M)
        {
        }
    }
}
