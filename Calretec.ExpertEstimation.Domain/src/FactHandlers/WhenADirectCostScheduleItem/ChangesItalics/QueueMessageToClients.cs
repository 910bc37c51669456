/*
 * Gathers italics changes of direct cost schedule items into a single client message for each
 * handler instance. The first fact queues the message with the empty dictionary attached, and each
 * fact then stores its item's current Italics value.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Direct;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenADirectCostScheduleItem.ChangesItalics
{
	public class QueueMessageToClients : EventHandlerBase, IHandle<DirectCostScheduleItemItalicsChanged>
	{
		private bool _messageQueued;
		private readonly Dictionary<Guid, bool> _italicsById = new Dictionary<Guid, bool>();

		public QueueMessageToClients(IUnitOfWork unitOfWork)
			: base(unitOfWork)
		{
		}

		public void Handle(DirectCostScheduleItemItalicsChanged fact)
		{
			if (!_messageQueued)
			{
				UnitOfWork.QueueMessage(new DirectCostScheduleItemItalicsChangedMessage(fact.ProjectId)
				{
					ItalicsById = _italicsById
				});
				_messageQueued = true;
			}

			// A repeated item id overwrites the earlier entry, so the last value wins.
			_italicsById[fact.Item.Id] = fact.Item.Italics;
		}
	}
}
