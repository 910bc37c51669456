/*
 * Gathers the new state of each resource whose state changed into one dictionary by resource id.
 * The dictionary goes out in a single state-updated message, queued on the first fact.
 */
using System;
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;
using System.Collections.Generic;
using Calretec.ExpertEstimation.WebServices.Messages.Resource;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAResource.ChangesState;

public class QueueMessageToClients : EventHandlerBase,
                                     IHandle<ResourceStateChanged>
{
	private bool _messageQueued;
	/// <summary>
	/// Maps a resource id to the state read from the resource when its fact arrives. Two changes to
	/// one resource leave just the later state.
	/// </summary>
	private readonly Dictionary<Guid, ResourceState> _resourceTypeChanged = new();

	public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
	{ }

	public void Handle(ResourceStateChanged fact)
	{
		if (! _messageQueued)
		{
			UnitOfWork.QueueMessage(new ResourceStateUpdatedMessage(fact.ProjectId, _resourceTypeChanged));
			_messageQueued= true;
		}
		
		_resourceTypeChanged[fact.Resource.Id] = fact.Resource.State;
	}
}
