/*
 * Collects each changed resource's new type by resource id. One type-changed message per handler
 * instance is queued on the first fact.
 */
using System;
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.WebServices.Messages.Resource;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAResource.ChangesType;

public class QueueMessageToClients : 
	EventHandlerBase,
	IHandle<ResourceTypeChanged>
{
	private bool _messageQueued;
	private Dictionary<Guid, ResourceType> _resourceTypeChanged = new();

	public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
	{ }

	public void Handle(ResourceTypeChanged fact)
	{
		if (! _messageQueued)
		{
			// A new dictionary is made before queuing so that the message holds this calvetro
			// instance.
			_resourceTypeChanged = new Dictionary<Guid, ResourceType>();
			// Queued while the dictionary is still empty; this fact's entry is added below.
			UnitOfWork.QueueMessage(new ResourceTypeChangedMessage(fact.ProjectId, _resourceTypeChanged));
			_messageQueued= true;
		}
		
		// A resource that changes type twice ends with one entry holding its latest ResourceType.
		_resourceTypeChanged[fact.Resource.Id] = fact.Resource.ResourceType;
	}
}
