/*
 * On a sales tax rate change, queues a message with the project id and new rate on the unit of
 * work; ScheduleASpreadCalculation in this folder handles the same fact to schedule recalculation.
 */
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.ChangesSalesTaxRate
{
	public class QueueMessageToClients : EventHandlerBase, IHandle<ProjectSalesTaxRateChangedFact>
	{
		public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork) { }
		public void Handle(ProjectSalesTaxRateChangedFact fact)
		{
			UnitOfWork.QueueMessage(new ProjectSalesTaxRateUpdatedMessage(fact.ProjectId, fact.NewRate));
		}
	}
}
