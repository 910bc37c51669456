/*
 * Gathers highlight colour changes of direct cost schedule items into a single client message for
 * each handler instance. The first fact queues the message on the unit of work with the
 * still-empty dictionary, and every fact, including that first one, then writes its item's colour
 * into the same dictionary.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Direct;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Dtos.Formatting;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenADirectCostScheduleItem.ChangesHighlight
{
	public class QueueMessageToClients : EventHandlerBase, IHandle<DirectCostScheduleItemHighlightChanged>
	{
		private bool _messageQueued;
		private readonly Dictionary<Guid, SerializableColor> _highlightsById = new Dictionary<Guid, SerializableColor>();

		public QueueMessageToClients(IUnitOfWork unitOfWork)
			: base(unitOfWork)
		{
		}

		public void Handle(DirectCostScheduleItemHighlightChanged fact)
		{
			if (!_messageQueued)
			{
				UnitOfWork.QueueMessage(new DirectCostScheduleItemHighlightsChangedMessage(fact.ProjectId)
				{
					HighlightsById = _highlightsById
				});
				_messageQueued = true;
			}

			// The indexer overwrites, so an item changed twice keeps only its latest colour.
			_highlightsById[fact.Item.Id] = (SerializableColor)fact.Item.Highlight;
		}
	}
}
