/*
 * Queues a message to clients on the unit of work when a project's
 * finished-cost-estimates-are-read-only setting changes, carrying the project id and the new flag
 * value.
 */
using Calretec.ExpertEstimation.Domain.Facts.Project.Workflow;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.FinishedCostEstimatesAreReadOnlyChanges
{
	public class QueueMessageToClients : EventHandlerBase, IHandle<ProjectPropertiesFinishedCostEstimatesAreReadOnlyChanged>
	{
		public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork) { }
		public void Handle(ProjectPropertiesFinishedCostEstimatesAreReadOnlyChanged fact)
		{
			UnitOfWork.QueueMessage(new FinishedCostEstimatesAreReadOnlyChangedMessage(fact.ProjectId, fact.FinishedCostEstimatesAreReadOnly));
		}
	}
}
