/*
 * Merges the direct and overhead cost schedule items and flags any unit longer than 5 characters
 * after trimming. A null unit becomes an empty string, so it can never fail. One message is added
 * however many units fail.
 */
using System.Linq;

using Calretec.ExpertEstimation.Domain.Checks.Export;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfAProject.CanBeExportedToExpertProject
{
    public class CheckScheduleItemUnitsAreNotTooLong : CheckHandlerBase, ICarryOutChecks<CanExportToExpertProjectCheck>
    {
        private const int MaxLength = 5;

        private readonly IDirectCostScheduleRepository _directCostScheduleRepository;
        private readonly IOverheadCostScheduleRepository _overheadCostScheduleRepository;

        public CheckScheduleItemUnitsAreNotTooLong(IDirectCostScheduleRepository directCostScheduleRepository, IOverheadCostScheduleRepository overheadCostScheduleRepository)
        {
            this._directCostScheduleRepository = directCostScheduleRepository;
            this._overheadCostScheduleRepository = overheadCostScheduleRepository;
        }

        public void Check(CanExportToExpertProjectCheck check)
        {
            var directCostSchedule = _directCostScheduleRepository.GetForRead(check.ProjectId);
            var overheadCostSchedule = _overheadCostScheduleRepository.GetForRead(check.ProjectId);

            // Units are trimmed before Distinct, so " m3 " and "m3" count as one value. For
            // example, "m3   " trims to length 2 and passes, while " litre " trims to length 5 and
            // also passes; "metres" has 6 and fails.
            var longScheduleItemUnits = directCostSchedule.ItemsById.Values.OfType<ICostScheduleItem>().Union(overheadCostSchedule.ItemsById.Values)
                                                          .Select(csi => (csi.Unit ?? "").Trim())
                                                          .Distinct()
                                                          .Where(u => u.Length > MaxLength);

            if (longScheduleItemUnits.Any())
            {
                check.Messages.Add($"Schedule item units must have a length of {MaxLength} characters or less.");
            }
        }
    }
}
