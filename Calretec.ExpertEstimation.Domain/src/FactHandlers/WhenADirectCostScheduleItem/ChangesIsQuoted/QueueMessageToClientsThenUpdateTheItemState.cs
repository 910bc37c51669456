/*
 * Records quoted-flag changes for clients and then sets the item state from that flag. The message
 * is queued once for each handler instance, on the first fact, with the dictionary that every fact
 * then fills. After recording the flag, each fact sets the item state through the item itself.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Direct;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenADirectCostScheduleItem.ChangesIsQuoted
{
	public class QueueMessageToClientsThenUpdateTheItemState : EventHandlerBase, IHandle<DirectCostScheduleItemIsQuotedChanged>
	{
		private bool _messageQueued;
		private readonly Dictionary<Guid, bool> _isQuotedByItemId = new Dictionary<Guid, bool>();

		public QueueMessageToClientsThenUpdateTheItemState(IUnitOfWork unitOfWork)
			: base(unitOfWork)
		{
		}

		public void Handle(DirectCostScheduleItemIsQuotedChanged fact)
		{
			if (!_messageQueued)
			{
				UnitOfWork.QueueMessage(new DirectCostScheduleItemIsQuotedChangedMessage(fact.ProjectId)
				{
					IsQuotedByItemId = _isQuotedByItemId
				});
				_messageQueued = true;
			}

			// Recorded before the state update, so the message holds the flag value the state was
			// derived from.
			_isQuotedByItemId[fact.Item.Id] = fact.Item.IsQuoted;

			UpdateItemState(fact.ProjectId, fact.Item);
		}

		private void UpdateItemState(Guid projectId, IDirectCostScheduleItem item)
		{
			// True gives Provisional and false gives Unfinished. The state is set on every fact,
			// even when the flag value repeats.
			item.SetItemState(projectId, item.IsQuoted ? CostScheduleItemState.Provisional : CostScheduleItemState.Unfinished);
		}
	}
}
