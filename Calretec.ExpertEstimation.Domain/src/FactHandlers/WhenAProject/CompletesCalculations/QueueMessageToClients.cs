/*
 * Announces that a project's calculations have finished; unlike the other client handlers here it
 * calls SendMessage on the unit of work, not QueueMessage.
 */
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.CompletesCalculations
{
	public class QueueMessageToClients : EventHandlerBase, IHandle<ProjectCalculated>
	{
		public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork) { }
		public void Handle(ProjectCalculated fact)
		{
			UnitOfWork.SendMessage(new ProjectCalculatedMessage(fact.ProjectId));
		}
	}
}
