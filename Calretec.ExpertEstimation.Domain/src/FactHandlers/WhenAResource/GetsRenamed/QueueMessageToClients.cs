/*
 * Batches resource renames into one ResourceNamesChangedMessage per handler instance, keyed by
 * resource id and holding the newest name.
 */
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.Resource;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAResource.GetsRenamed
{
	public class QueueMessageToClients : EventHandlerBase, IHandle<ResourceRenamed>
	{
		private bool _messageQueued;
		private Dictionary<Guid, string> _updatedResourceNamesById;

		public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
		{
		}

		public void Handle(ResourceRenamed fact)
		{
			// The dictionary exists only after the first fact, so later facts write into it
			// directly, and a second rename overwrites the earlier name.
			if (_messageQueued)
			{
				_updatedResourceNamesById[fact.Resource.Id] = fact.Resource.Name;
			}
			else
			{
				// The first fact seeds the dictionary with its own entry before the message is
				// queued.
				_updatedResourceNamesById = new Dictionary<Guid, string>
				{
					[fact.Resource.Id] = fact.Resource.Name
				};

				UnitOfWork.QueueMessage(new ResourceNamesChangedMessage(fact.ProjectId, _updatedResourceNamesById));

				_messageQueued = true;
			}
		}
	}
}
