/*
 * Queues a SpreadGroupNameUpdatedMessage for each rename fact, with the project id, spread group
 * id and current name. Nothing is batched, so two renames queue two messages.
 */
using Calretec.ExpertEstimation.Domain.Facts.SpreadGroups;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.SpreadGroup;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenASpreadGroup.ChangesName
{
	public class QueueMessageToClient : EventHandlerBase, IHandle<SpreadGroupRenamed>
	{
		public QueueMessageToClient(IUnitOfWork unitOfWork) : base(unitOfWork)
		{
		}

		public void Handle(SpreadGroupRenamed fact)
		{
			UnitOfWork.QueueMessage(new SpreadGroupNameUpdatedMessage(fact.ProjectId, fact.SpreadGroup.Id, fact.SpreadGroup.Name));
		}
	}
}
