/*
 * Allocation for a direct cost schedule item, where the caller supplies code, allocation type and
 * percent, all passed unchanged to the base class.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocation
{
    using Calretec.ExpertEstimation.Enums;
    using Calretec.ExpertEstimation.Interfaces;
    using Calretec.ExpertEstimation.Interfaces.CodeSets;

    public class DirectCostScheduleItemAllocation : CodeAllocation
    {
        public DirectCostScheduleItemAllocation(ICode code, CodeAllocationType type, decimal percent)
            : base(code, type, percent)
        {
        }
    }
}
