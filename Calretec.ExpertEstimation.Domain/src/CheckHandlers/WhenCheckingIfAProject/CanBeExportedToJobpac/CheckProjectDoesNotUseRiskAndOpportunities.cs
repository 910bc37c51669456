/*
 * Adds one message if the project's margin settings contain any risk and opportunity entry; an
 * empty collection passes. The check reads only the margin settings repository and looks only at
 * whether entries exist.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Checks.Export;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfAProject.CanBeExportedToJobpac
{
		public class CheckProjectDoesNotUseRiskAndOpportunities : CheckHandlerBase, ICarryOutChecks<CanExportToJobpacCheck>
		{
			private readonly IMarginSettingsRepository _marginSettingsRepository;
			public CheckProjectDoesNotUseRiskAndOpportunities(IMarginSettingsRepository marginSettingsRepository)
			{
				_marginSettingsRepository = marginSettingsRepository;
			}

			public void Check(CanExportToJobpacCheck check)
			{
				var marginSettings = _marginSettingsRepository.GetForRead(check.ProjectId);

				// Only presence matters: a single entry fails the check, and the message does not
				// say how many there are.
				var hasRiskAndOpportunities = marginSettings.ProjectMarginSettings.RiskAndOpportunities.Any();
				if (hasRiskAndOpportunities)
				{
					check.Messages.Add("The project cannot use Risk and Opportunities");
				}
			}
	    }
}
