/*
 * Forwards a project's new sales tax name to clients by queuing a
 * ProjectSalesTaxNameUpdatedMessage with the project id and name on the unit of work.
 */
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.ChangesSalesTaxName
{
	public class QueueMessageToClients : EventHandlerBase, IHandle<ProjectSalesTaxNameChangedFact>
	{
		public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork) { }
		public void Handle(ProjectSalesTaxNameChangedFact fact)
		{
			UnitOfWork.QueueMessage(new ProjectSalesTaxNameUpdatedMessage(fact.ProjectId, fact.NewName));
		}
	}
}
