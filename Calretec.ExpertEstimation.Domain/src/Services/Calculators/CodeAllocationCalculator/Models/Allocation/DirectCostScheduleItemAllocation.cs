/*
 * Allocation for a direct cost schedule item that passes both the caller's type and percent
 * through to the base.
 */
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces.CodeSets;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.Allocation
{
    public class DirectCostScheduleItemAllocation : CodeAllocation
    {
        public DirectCostScheduleItemAllocation(ICode code, CodeAllocationType type, decimal percent)
            : base(code, type, percent)
        {
        }
    }
}
