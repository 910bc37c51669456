/*
 * Adds a message when the project's stored result is not marked as calculated. This check, like
 * the others for this export, reports through Messages rather than Errors.
 */
using Calretec.ExpertEstimation.Domain.Checks.Export;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfAProject.CanBeExportedToExpertProject
{
    public class CheckProjectIsCalculated : CheckHandlerBase, ICarryOutChecks<CanExportToExpertProjectCheck>
    {
        private readonly IProjectResultRepository _projectResultRepository;

        public CheckProjectIsCalculated(IProjectResultRepository projectResultRepository)
        {
            this._projectResultRepository = projectResultRepository;
        }

        public void Check(CanExportToExpertProjectCheck check)
        {
            if (!_projectResultRepository.GetForRead(check.ProjectId).IsCalculated)
            {
                check.Messages.Add($"The selected project must be calculated");
            }
        }
    }
}
