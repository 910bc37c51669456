namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    /// <summary>
    /// Decides whether a cost schedule item must be refused as an allocation target.
    /// </summary>
    public class AllocationCheckDomainService : DomainService, IAllocationCheckDomainService
    {
        public bool IsInvalidToAllocate(Entities.ICostScheduleItem item)
        {
            // A missing item counts as invalid, so callers need no separate null check.
            if (item == null) return true;

            var isSection = item.Mode == Enums.CostScheduleItemMode.Section;
            var isNonContributingFormula = item.IsNonContributingFormula;
            var isBillGroup = item.Mode == Enums.CostScheduleItemMode.BillGroup;

            return isSection || isNonContributingFormula || isBillGroup;
        }
    }
}
