/*
 * Gathers hidden-flag changes of direct cost schedule items into a single client message for each
 * handler instance. The message is queued on the first fact with the empty dictionary attached,
 * and each fact then records its item's current IsHidden value there.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.DirectCostSchedule;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenADirectCostScheduleItem.ChangesIsHiddenProperty
{
	public class QueueMessageToClients : EventHandlerBase, IHandle<DirectCostScheduleItemIsHiddenChanged>
	{
		private bool _messageQueued;
		private readonly Dictionary<Guid, bool> _isHiddenByItemId = new Dictionary<Guid, bool>();

		public QueueMessageToClients(IUnitOfWork unitOfWork)
			: base(unitOfWork)
		{
		}

		public void Handle(DirectCostScheduleItemIsHiddenChanged fact)
		{
			if (!_messageQueued)
			{
				UnitOfWork.QueueMessage(new DirectCostScheduleItemIsHiddensChangedMessage(fact.ProjectId)
				{
					IsHiddenByItemId = _isHiddenByItemId
				});
				_messageQueued = true;
			}

			// The indexer overwrites: an item hidden and then shown again ends as false.
			_isHiddenByItemId[fact.Item.Id] = fact.Item.IsHidden;
		}
	}
}
