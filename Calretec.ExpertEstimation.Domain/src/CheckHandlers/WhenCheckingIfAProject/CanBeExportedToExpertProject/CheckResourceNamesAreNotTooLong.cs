/*
 * Flags resource names longer than 255 characters after trimming. One message is added however
 * many names fail.
 */
using System.Linq;

using Calretec.ExpertEstimation.Domain.Checks.Export;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfAProject.CanBeExportedToExpertProject
{
    public class CheckResourceNamesAreNotTooLong : CheckHandlerBase, ICarryOutChecks<CanExportToExpertProjectCheck>
    {
        private const int MaxLength = 255;

        private readonly IResourceScheduleRepository _resourceScheduleRepository;

        public CheckResourceNamesAreNotTooLong(IResourceScheduleRepository resourceScheduleRepository)
        {
            this._resourceScheduleRepository = resourceScheduleRepository;
        }

        public void Check(CanExportToExpertProjectCheck check)
        {
            var resourceSchedule = _resourceScheduleRepository.GetForRead(check.ProjectId);

            // Trimming means surrounding spaces do not count. For example, 255 characters plus two
            // trailing spaces trims to 255 and passes, while 256 characters fails.
            var longResourceNames = resourceSchedule.ItemsById.Values.Where(r => r.Name.Trim().Length > MaxLength);

            if (longResourceNames.Any())
            {
                check.Messages.Add($"Resource names must have a length of {MaxLength} characters or less.");
            }
        }
    }
}
