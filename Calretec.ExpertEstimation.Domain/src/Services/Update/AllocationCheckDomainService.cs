/*
 * Treats a cost schedule item as unfit for allocation when it is null, is in text-only or formula
 * mode, or is flagged as a non-contributing formula; any other item may be allocated.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    public class AllocationCheckDomainService : DomainService, IAllocationCheckDomainService
    {
        public bool IsInvalidToAllocate(Interfaces.ICostScheduleItem item)
        {
            if (item == null) return true;

            var isSection = item.Mode == Enums.CostScheduleItemMode.TextOnly;
            var isNonContributingFormula = item.IsNonContributingFormula;
            var isBillGroup = item.Mode == Enums.CostScheduleItemMode.Formula;

            return isSection || isNonContributingFormula || isBillGroup;
        }
    }
}
