/*
 * Collects the supplier of each changed base resource by id. It queues one suppliers-updated
 * message for the project when the first fact with a base resource arrives.
 */
using System;
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.Resource;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAResource.ChangesSupplier;

public class QueueMessageToClients : 
	EventHandlerBase,
	IHandle<BaseResourceSupplierChanged>
{
	private bool _messageQueued;
	private readonly Dictionary<Guid, string> _suppliersByResourceId = new();

	public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
	{ }

	public void Handle(BaseResourceSupplierChanged fact)
	{
		// Facts with no base resource are skipped before the queue check, so a run made only of
		// such facts queues no message.
		if (fact.BaseResource == null) return;

		if (! _messageQueued)
		{
			UnitOfWork.QueueMessage(new BaseResourceSuppliersUpdatedMessage(fact.ProjectId, _suppliersByResourceId));
			_messageQueued= true;
		}

		_suppliersByResourceId[fact.BaseResource.Id]= fact.BaseResource.Supplier;
	}
}
