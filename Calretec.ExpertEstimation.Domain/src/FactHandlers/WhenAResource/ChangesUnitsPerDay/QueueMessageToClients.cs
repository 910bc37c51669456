/*
 * Queues a new units-per-day message on every fact, carrying only the project id and resource id.
 * Unlike the collecting handlers, it uses no flag or dictionary.
 */
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.Resource;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAResource.ChangesUnitsPerDay;

public class QueueMessageToClients : 
	EventHandlerBase,
	IHandle<ResourceUnitsPerDayChanged>
{
	public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
	{ }

	public void Handle(ResourceUnitsPerDayChanged fact)
	{
		UnitOfWork.QueueMessage(new ResourceUnitsPerDayChangedMessage(fact.ProjectId, fact.ResourceId));
	}
}
