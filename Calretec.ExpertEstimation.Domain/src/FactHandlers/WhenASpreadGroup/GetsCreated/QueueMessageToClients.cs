/*
 * Queues a SpreadGroupAddedMessage for each added spread group. The domain spread group is turned
 * into a DTO through ISpreadGroupDtoDomainService before it goes into the message. One message is
 * queued per fact, and nothing is merged.
 */
using Calretec.ExpertEstimation.Domain.Facts.SpreadGroups;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.WebServices.Messages;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenASpreadGroup.GetsCreated
{
	public class QueueMessageToClients : EventHandlerBase, IHandle<SpreadGroupAdded>
	{
		private readonly ISpreadGroupDtoDomainService _spreadGroupDtoDomainService;
		
		public QueueMessageToClients(IUnitOfWork unitOfWork, ISpreadGroupDtoDomainService spreadGroupDtoDomainService) : base(unitOfWork)
		{
			_spreadGroupDtoDomainService = spreadGroupDtoDomainService;
		}

		public void Handle(SpreadGroupAdded fact)
		{
			UnitOfWork.QueueMessage(new SpreadGroupAddedMessage(fact.ProjectId, _spreadGroupDtoDomainService.ToDto(fact.SpreadGroup)));
		}
	}
}
