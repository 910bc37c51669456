/*
 * Adds one message if the project's stored result is not marked as calculated, reading only the
 * IsCalculated flag from the project result repository.
 */
using Calretec.ExpertEstimation.Domain.Checks.Export;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfAProject.CanBeExportedToJobpac
{
    public class CheckProjectIsCalculated : CheckHandlerBase, ICarryOutChecks<CanExportToJobpacCheck>
    {
		private readonly IProjectResultRepository _projectResultRepository;
		public CheckProjectIsCalculated(IProjectResultRepository projectResultRepository)
		{
			_projectResultRepository = projectResultRepository;
		}
		public void Check(CanExportToJobpacCheck check)
		{
			var projectResult = _projectResultRepository.GetForRead(check.ProjectId);
			// Only the stored flag is read; this check does not start a calculation.
			if (!projectResult.IsCalculated)
			{
				check.Messages.Add("The selected project must be calculated");
			}
		}
	}
}
