/*
 * Flags resource category folder names longer than 50 characters. One message is added no matter
 * how many names are too long.
 */
using System.Linq;

using Calretec.ExpertEstimation.Domain.Checks.Export;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfAProject.CanBeExportedToExpertProject
{
    public class CheckResourceCategoryNamesAreNotTooLong : CheckHandlerBase, ICarryOutChecks<CanExportToExpertProjectCheck>
    {
        private const int MaxLength = 50;

        private readonly IResourceScheduleRepository _resourceScheduleRepository;

        public CheckResourceCategoryNamesAreNotTooLong(IResourceScheduleRepository resourceScheduleRepository)
        {
            this._resourceScheduleRepository = resourceScheduleRepository;
        }

        public void Check(CanExportToExpertProjectCheck check)
        {
            var resourceSchedule = _resourceScheduleRepository.GetForRead(check.ProjectId);

            // Unlike the other length checks, the names are not trimmed. A 50-character name with
            // one trailing space counts as 51 characters and fails.
            var longResourceCategoryNames = resourceSchedule.CategoryFolders.Where(category => category.Name.Length > MaxLength).Select(category => category.Name);

            // The query is lazy, so Any stops scanning at the first name that is too long.
            if (longResourceCategoryNames.Any())
            {
                check.Messages.Add($"Resource category level names must have a length of {MaxLength} characters or less.");
            }
        }
    }
}
