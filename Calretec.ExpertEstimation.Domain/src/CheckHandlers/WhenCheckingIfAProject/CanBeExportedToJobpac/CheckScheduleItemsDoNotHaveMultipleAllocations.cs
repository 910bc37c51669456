/*
 * Blocks export to Jobpac when a schedule item is allocated more than once across the codes of the
 * selected code set. Check reads the code set id from ValidationDto rather than from the check
 * itself, and returns with no message when the id is absent. It then gathers every code's
 * allocated schedule item ids, separately for direct and overhead allocations, and compares each
 * full count with its distinct count.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Checks.Export;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfAProject.CanBeExportedToJobpac
{
    /// <summary>
    /// Ensures that schedule items do not have multiple allocations.
    /// </summary>
    public class CheckScheduleItemsDoNotHaveMultipleAllocations : CheckHandlerBase,
        ICarryOutChecks<CanExportToJobpacCheck>
    {
        private readonly ICodeSetRepository _codeSetRepository;

        /// <summary>
        /// Ctor.
        /// </summary>
        public CheckScheduleItemsDoNotHaveMultipleAllocations(ICodeSetRepository codeSetRepository)
        {
            _codeSetRepository = codeSetRepository;
        }

        /// <summary>
        /// Ensures that schedule items do not have multiple allocations.
        /// </summary>
        public void Check(CanExportToJobpacCheck check)
        {
            if (!check.ValidationDto.CodeSetId.HasValue)
            {
                return;
            }

            // Single throws if the project holds no code set with that id, or more than one.
            var codeSet = _codeSetRepository.GetForRead(check.ProjectId).Items.Single(cs => cs.Id == check.ValidationDto.CodeSetId);

            var directCostScheduleAllocatedToItems = codeSet.Items.SelectMany(code => code.DirectScheduleItemAllocations).Select(a => a.ScheduleItemId);
            var distinctDirectCostScheduleAllocatedToItems = directCostScheduleAllocatedToItems.Distinct();

            var overheadCostScheduleAllocatedToItems = codeSet.Items.SelectMany(code => code.OverheadCostScheduleItems.Keys);
            var distinctOverheadCostScheduleAllocatedToItems = overheadCostScheduleAllocatedToItems.Distinct();

            // Any repeated id lowers the distinct count. If code X allocates item 1 and code Y
            // allocates items 1 and 2, there are 3 ids but only 2 distinct, so the message is
            // added. Each query is deferred, so each Count enumerates it again.
            var multipleDirectScheduleItemAllocationsExist = distinctDirectCostScheduleAllocatedToItems.Count() != directCostScheduleAllocatedToItems.Count();
            var multipleOverheadScheduleItemAllocationsExist = distinctOverheadCostScheduleAllocatedToItems.Count() != overheadCostScheduleAllocatedToItems.Count();

            if (multipleDirectScheduleItemAllocationsExist || multipleOverheadScheduleItemAllocationsExist)
            {
                check.Messages.Add($"Schedule items cannot have multiple code allocations");
            }
        }
    }
}
