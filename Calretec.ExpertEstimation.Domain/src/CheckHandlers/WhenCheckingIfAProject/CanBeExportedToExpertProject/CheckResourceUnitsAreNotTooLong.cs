/*
 * Flags resource units longer than 5 characters after trimming. Null units are ignored, and one
 * message covers every failure.
 */
using System.Linq;

using Calretec.ExpertEstimation.Domain.Checks.Export;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfAProject.CanBeExportedToExpertProject
{
    public class CheckResourceUnitsAreNotTooLong : CheckHandlerBase, ICarryOutChecks<CanExportToExpertProjectCheck>
    {
        private const int MaxLength = 5;

        private readonly IResourceScheduleRepository _resourceScheduleRepository;

        public CheckResourceUnitsAreNotTooLong(IResourceScheduleRepository resourceScheduleRepository)
        {
            this._resourceScheduleRepository = resourceScheduleRepository;
        }

        public void Check(CanExportToExpertProjectCheck check)
        {
            var resourceSchedule = _resourceScheduleRepository.GetForRead(check.ProjectId);

            // Distinct runs on the raw unit, so each spelling is tested once. The null test comes
            // before Trim. For example, " kg/m2 " trims to 5 characters and passes, while "tonnes"
            // has 6 and fails.
            var longResourceUnits =
                resourceSchedule.ItemsById.Values
                    .Select(r => r.Unit)
                    .Distinct()
                    .Where(u => u != null && u.Trim().Length > MaxLength);

            if (longResourceUnits.Any())
            {
                check.Messages.Add($"Resource units must have a length of {MaxLength} characters or less.");
            }
        }
    }
}
