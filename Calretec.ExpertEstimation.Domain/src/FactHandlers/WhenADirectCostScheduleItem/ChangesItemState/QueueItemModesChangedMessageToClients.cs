/*
 * Gathers the modes of direct cost schedule items whose item state changed into a single client
 * message for each handler instance. The first fact queues the message with the empty dictionary,
 * and each fact then records its item's current Mode.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Direct;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenADirectCostScheduleItem.ChangesItemState
{
	public class QueueItemModesChangedMessageToClients : EventHandlerBase, IHandle<DirectCostScheduleItemItemStateChanged>
	{
		private bool _messageQueued;
		private readonly Dictionary<Guid, CostScheduleItemMode> _modeByItemId = new Dictionary<Guid, CostScheduleItemMode>();

		public QueueItemModesChangedMessageToClients(IUnitOfWork unitOfWork)
			: base(unitOfWork)
		{
		}

		public void Handle(DirectCostScheduleItemItemStateChanged fact)
		{
			if (!_messageQueued)
			{
				UnitOfWork.QueueMessage(new DirectCostScheduleItemModesChangedMessage(fact.ProjectId)
				{
					ModesById = _modeByItemId
				});
				_messageQueued = true;
			}

			// This is the Mode and not the ItemState, read as the item stands now. A repeated item
			// overwrites its earlier entry.
			_modeByItemId[fact.Item.Id] = fact.Item.Mode;
		}
	}
}
