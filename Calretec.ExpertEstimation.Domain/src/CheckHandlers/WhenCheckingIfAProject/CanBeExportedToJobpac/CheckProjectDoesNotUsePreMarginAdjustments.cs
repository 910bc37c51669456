/*
 * Adds one message if the project's margin settings contain any pre-margin adjustment; an empty
 * collection passes. The check reads only the margin settings repository and looks only at whether
 * entries exist.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Checks.Export;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfAProject.CanBeExportedToJobpac
{
    public class CheckProjectDoesNotUsePreMarginAdjustments: CheckHandlerBase, ICarryOutChecks<CanExportToJobpacCheck>
	{
		private readonly IMarginSettingsRepository _marginSettingsRepository;

        public CheckProjectDoesNotUsePreMarginAdjustments(IMarginSettingsRepository marginSettingsRepository)
		{
			_marginSettingsRepository = marginSettingsRepository;
		}
		
		public void Check(CanExportToJobpacCheck check)
		{
			var marginSettings = _marginSettingsRepository.GetForRead(check.ProjectId);
			// Only presence matters: a single adjustment fails the check, and the message does not
			// say how many there are.
			var hasPreMarginAdjustments = marginSettings.ProjectMarginSettings.PremarginAdjustments.Any();
			if (hasPreMarginAdjustments)
			{
				check.Messages.Add("The project cannot use Pre-margin Adjustments");
			}
		}
    }
}
