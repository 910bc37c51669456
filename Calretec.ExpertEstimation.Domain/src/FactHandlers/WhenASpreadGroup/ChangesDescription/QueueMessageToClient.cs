/*
 * Queues one SpreadGroupDescriptionUpdatedMessage for each description-change fact, carrying the
 * project id, spread group id and new description. Repeated facts are not merged into one message.
 */
using Calretec.ExpertEstimation.Domain.Facts.SpreadGroups;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.SpreadGroup;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenASpreadGroup.ChangesDescription
{
	public class QueueMessageToClient : EventHandlerBase, IHandle<SpreadGroupChangedDescription>
	{
		public QueueMessageToClient(IUnitOfWork unitOfWork) : base(unitOfWork)
		{
		}

		public void Handle(SpreadGroupChangedDescription fact)
		{
			UnitOfWork.QueueMessage(new SpreadGroupDescriptionUpdatedMessage(fact.ProjectId, fact.SpreadGroup.Id, fact.SpreadGroup.Description));
		}
	}
}
