/*
 * Gathers the ids of group resources whose cost estimate was updated and queues one
 * GroupResourceCostEstimatesUpdatedMessage for them, using the first fact's project id.
 */
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.Resource;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAResource.CostEstimateGetsUpdated
{
	public class QueueMessageToClients : EventHandlerBase, IHandle<GroupResourceCostEstimateUpdated>
	{
		private bool _messageQueued;
		private readonly HashSet<Guid> _updatedGroupResourceIds = new HashSet<Guid>();

		public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
		{
		}

		public void Handle(GroupResourceCostEstimateUpdated fact)
		{
			if (!_messageQueued)
			{
				UnitOfWork.QueueMessage(new GroupResourceCostEstimatesUpdatedMessage(fact.ProjectId, _updatedGroupResourceIds));
				
				_messageQueued = true;
			}
			
			// The id is added after queuing, so the set passed to the message grows with each
			// fact; the set drops repeats, so a group resource updated twice is listed once.
			_updatedGroupResourceIds.Add(fact.GroupResource.Id);
		}
	}
}
