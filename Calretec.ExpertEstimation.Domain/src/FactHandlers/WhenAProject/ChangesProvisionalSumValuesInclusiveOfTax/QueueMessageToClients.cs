/*
 * Relays a change to whether a project's provisional sum values include tax to clients, by queuing
 * a message with the project id and the new flag on the unit of work.
 */
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.ChangesProvisionalSumValuesInclusiveOfTax
{
	public class QueueMessageToClients : EventHandlerBase, IHandle<ProvisionalSumValuesAreInclusiveOfTaxChangedFact>
	{
		public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork) { }
		public void Handle(ProvisionalSumValuesAreInclusiveOfTaxChangedFact fact)
		{
			UnitOfWork.QueueMessage(new ProjectProvisionalSumValuesAreInclusiveOfTaxChangedMessage(fact.ProjectId,
				fact.ProvisionalSumValuesAreInclusiveOfTax));
		}
	}
}
