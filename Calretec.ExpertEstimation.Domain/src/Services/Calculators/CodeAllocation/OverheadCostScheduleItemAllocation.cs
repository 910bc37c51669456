/*
 * Allocation for an overhead cost schedule item whose type is fixed to cost, while the caller
 * supplies both the code and the percent.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocation
{
    using Calretec.ExpertEstimation.Enums;
    using Calretec.ExpertEstimation.Interfaces;
    using Calretec.ExpertEstimation.Interfaces.CodeSets;

    public class OverheadCostScheduleItemAllocation : CodeAllocation
    {
        public OverheadCostScheduleItemAllocation(ICode code, decimal percent)
            : base(code, CodeAllocationType.Cost, percent)
        {
        }
    }
}
