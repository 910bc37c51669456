/*
 * Adds one message if the project's stored messages include any spread-calculation misclose
 * message whose level is non-zero. Misclose messages at level zero and all other message types are
 * ignored.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Checks.Export;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.ProjectMessageTypes.Spreading;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfAProject.CanBeExportedToJobpac
{
    public class CheckProjectDoesNotHaveMisclose : CheckHandlerBase, ICarryOutChecks<CanExportToJobpacCheck>
    {
		private readonly IProjectMessagesRepository _projectMessagesRepository;
        public CheckProjectDoesNotHaveMisclose(IProjectMessagesRepository projectMessagesRepository)
		{
			_projectMessagesRepository = projectMessagesRepository;
		}
		public void Check(CanExportToJobpacCheck check)
		{
			var projectMessages = _projectMessagesRepository.GetForRead(check.ProjectId);
			// Because && short-circuits, Level is examined only for messages already known to be
			// misclose messages.
			var hasAnyMisclose = projectMessages.Messages.Any((i) => i is SpreadCalcMiscloseProjectMessage && i.Level != 0);
			if (hasAnyMisclose)
			{
				check.Messages.Add("The selected project must not have a Spread Misclose.");
			}
		}
    }
}
