/*
 * Adds one message when any resource in the project's resource schedule is a group resource whose
 * state is anything other than Finished. Other resource types are ignored, and a project with no
 * group resources passes.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Checks.Export;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfAProject.CanBeExportedToJobpac
{
	public class CheckGroupResourcesAreFinished : CheckHandlerBase, ICarryOutChecks<CanExportToJobpacCheck>
	{
		private readonly IResourceScheduleRepository _resourceScheduleRepository;
		
		public CheckGroupResourcesAreFinished(IResourceScheduleRepository resourceScheduleRepository)
		{
			_resourceScheduleRepository = resourceScheduleRepository;
		}

		public void Check(CanExportToJobpacCheck check)
		{
			var resourceSchedule = _resourceScheduleRepository.GetForRead(check.ProjectId);
			// Any stops at the first unfinished group resource, so at most one message is added no
			// matter how many are unfinished.
			var anyGroupResourcesAreNotFinished = resourceSchedule.ItemsById.Values.Where(r => r.ResourceType == ResourceType.Group && r.State != ResourceState.Finished).Any();
			if (anyGroupResourcesAreNotFinished)
			{
				check.Messages.Add("All group resources must be finished.");
			}
		}
	}
}
