/*
 * Merges the direct and overhead cost schedule items and flags any item number longer than 25
 * characters after trimming. Null item numbers are skipped, and one message is added however many
 * item numbers fail.
 */
using System.Linq;

using Calretec.ExpertEstimation.Domain.Checks.Export;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfAProject.CanBeExportedToExpertProject
{
    public class CheckScheduleItemItemNumbersAreNotTooLong : CheckHandlerBase, ICarryOutChecks<CanExportToExpertProjectCheck>
    {
        private const int MaxLength = 25;

        private readonly IDirectCostScheduleRepository _directCostScheduleRepository;
        private readonly IOverheadCostScheduleRepository _overheadCostScheduleRepository;

        public CheckScheduleItemItemNumbersAreNotTooLong(IDirectCostScheduleRepository directCostScheduleRepository, IOverheadCostScheduleRepository overheadCostScheduleRepository)
        {
            this._directCostScheduleRepository = directCostScheduleRepository;
            this._overheadCostScheduleRepository = overheadCostScheduleRepository;
        }

        public void Check(CanExportToExpertProjectCheck check)
        {
            var directCostSchedule = _directCostScheduleRepository.GetForRead(check.ProjectId);
            var overheadCostSchedule = _overheadCostScheduleRepository.GetForRead(check.ProjectId);

            // OfType views the direct items as ICostScheduleItem so Union can merge them with the
            // overhead items. Union also drops duplicate items by default equality. Distinct then
            // means each item number is tested once even when several items share it. For example,
            // a 27-character number with two trailing spaces trims to 25 and passes.
            var longScheduleItemNumbers = directCostSchedule.ItemsById.Values.OfType<ICostScheduleItem>().Union(overheadCostSchedule.ItemsById.Values)
                                                            .Select(csi => csi.ItemNumber)
                                                            .Distinct()
                                                            .Where(u => u != null && u.Trim().Length > MaxLength);

            if (longScheduleItemNumbers.Any())
            {
                check.Messages.Add($"Schedule item numbers must have a length of {MaxLength} characters or less.");
            }
        }
    }
}
