/*
 * Queues a SpreadGroupUnitMessage for each unit-change fact, with the project id, spread group id
 * and current unit. Nothing is batched, so two changes queue two messages.
 */
using Calretec.ExpertEstimation.Domain.Facts.SpreadGroups;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.SpreadGroup;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenASpreadGroup.ChangesUnit
{
	public class QueueMessageToClient : EventHandlerBase, IHandle<SpreadGroupChangedUnit>
	{
		public QueueMessageToClient(IUnitOfWork unitOfWork) : base(unitOfWork)
		{
		}

		public void Handle(SpreadGroupChangedUnit fact)
		{
			UnitOfWork.QueueMessage(new SpreadGroupUnitMessage(fact.ProjectId, fact.SpreadGroup.Id, fact.SpreadGroup.Unit));
		}
	}
}
