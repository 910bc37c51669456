/*
 * Gathers item number changes of direct cost schedule items into a single client message for each
 * handler instance. The message is queued on the first fact with the still-empty dictionary, and
 * each fact then writes its item's current number.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Direct;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenADirectCostScheduleItem.ChangesItemNumber
{
	public class QueueMessageToClients : EventHandlerBase, IHandle<DirectCostScheduleItemNumberChanged>
	{
		private bool _messageQueued;
		private readonly Dictionary<Guid, string> _itemNumbersByItemId = new Dictionary<Guid, string>();

		public QueueMessageToClients(IUnitOfWork unitOfWork)
			: base(unitOfWork)
		{
		}

		public void Handle(DirectCostScheduleItemNumberChanged fact)
		{
			if (!_messageQueued)
			{
				UnitOfWork.QueueMessage(new DirectCostScheduleItemNumbersChangedMessage(fact.ProjectId)
				{
					ItemNumbersByItemId = _itemNumbersByItemId
				});
				_messageQueued = true;
			}

			// The value is read from the item when the fact is handled, and a repeated item id
			// keeps only the last number.
			_itemNumbersByItemId[fact.Item.Id] = fact.Item.ItemNumber;
		}
	}
}
