/*
 * Collects the new sell rate of each changed base resource by id. They are sent to clients in one
 * message, queued on the first fact that carries a base resource.
 */
using System;
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.Resource;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAResource.ChangesSellRate;

public class QueueMessageToClients : 
	EventHandlerBase,
	IHandle<BaseResourceSellRateChanged>
{
	private bool _messageQueued;
	private readonly Dictionary<Guid, decimal?> _sellRatesByResourceId = new();

	public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
	{ }

	public void Handle(BaseResourceSellRateChanged fact)
	{
		// A fact without a base resource returns before the flag is read, so it neither queues the
		// message nor adds an entry.
		if (fact.BaseResource == null) return;

		if (!_messageQueued)
		{
			UnitOfWork.QueueMessage(new BaseResourceSellRateUpdatedMessage(fact.ProjectId, _sellRatesByResourceId));
			_messageQueued= true;
		}
		
		_sellRatesByResourceId[fact.BaseResource.Id]= fact.BaseResource.SellRate;
	}
}
