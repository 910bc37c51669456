/*
 * Allocation for an overhead cost estimate line: only the code varies, with the type fixed to cost
 * and the percent to 1.0.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocation
{
    using Calretec.ExpertEstimation.Enums;
    using Calretec.ExpertEstimation.Interfaces;
    using Calretec.ExpertEstimation.Interfaces.CodeSets;

    public class OverheadCostEstimateLineAllocation : CodeAllocation
    {
        public OverheadCostEstimateLineAllocation(ICode code)
            : base(code, CodeAllocationType.Cost, 1.0M)
        {
        }
    }
}
