/*
 * Collects resource unit changes into one client message per handler instance. The first
 * ResourceUnitChanged fact queues a ResourceUnitsChangedMessage for its project. That fact and
 * every later one then record the resource's unit in the dictionary handed to that message.
 */
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.Resource;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAResource.ChangesUnit
{
	public class QueueMessageToClients : EventHandlerBase, IHandle<ResourceUnitChanged>
	{
		private bool _messageQueued;
		private readonly Dictionary<Guid, string> _resourceUnitByResourceId = new Dictionary<Guid, string>();

		public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
		{
		}

		public void Handle(ResourceUnitChanged fact)
		{
			if (!_messageQueued)
			{
				UnitOfWork.QueueMessage(new ResourceUnitsChangedMessage(fact.ProjectId)
				{
					ResourceUnitByResourceId = _resourceUnitByResourceId
				});

				_messageQueued = true;
			}
			
			// A resource that changes unit twice keeps only its latest unit.
			_resourceUnitByResourceId[fact.Resource.Id] = fact.Resource.Unit;
		}
	}
}
