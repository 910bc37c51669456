/*
 * Queues a message to clients on the unit of work when a project's
 * check-cost-estimates-are-read-only setting changes, carrying the project id and the new flag
 * value.
 */
using Calretec.ExpertEstimation.Domain.Facts.Project.Workflow;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.CheckCostEstimatesAreReadOnlyChanges
{
	public class QueueMessageToClients : EventHandlerBase, IHandle<ProjectPropertiesCheckCostEstimatesAreReadOnlyChanged>
	{
		public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork) { }
		public void Handle(ProjectPropertiesCheckCostEstimatesAreReadOnlyChanged fact)
		{
			UnitOfWork.QueueMessage(new CheckCostEstimatesAreReadOnlyChangedMessage(fact.ProjectId, fact.CheckCostEstimatesAreReadOnly));
		}
	}
}
