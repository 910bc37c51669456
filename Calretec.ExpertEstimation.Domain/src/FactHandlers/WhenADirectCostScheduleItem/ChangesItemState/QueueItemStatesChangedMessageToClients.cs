/*
 * Gathers item state changes of direct cost schedule items into a single client message for each
 * handler instance. The message is queued on the first fact with the empty dictionary attached,
 * and each fact then stores its item's current ItemState.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Direct;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenADirectCostScheduleItem.ChangesItemState
{
	public class QueueItemStatesChangedMessageToClients : EventHandlerBase, IHandle<DirectCostScheduleItemItemStateChanged>
	{
		private bool _messageQueued;
		private readonly Dictionary<Guid, CostScheduleItemState> _itemStatesById = new Dictionary<Guid, CostScheduleItemState>();

		public QueueItemStatesChangedMessageToClients(IUnitOfWork unitOfWork)
			: base(unitOfWork)
		{
		}

		public void Handle(DirectCostScheduleItemItemStateChanged fact)
		{
			if (!_messageQueued)
			{
				UnitOfWork.QueueMessage(new DirectCostScheduleItemItemStatesChangedMessage(fact.ProjectId)
				{
					ItemStatesById = _itemStatesById
				});
				_messageQueued = true;
			}

			// Indexer assignment, so several state changes to one item leave only the final state.
			_itemStatesById[fact.Item.Id] = fact.Item.ItemState;
		}
	}
}
