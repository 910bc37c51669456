/*
 * Gathers the new provisional sum of every changed item into one message, queued on the first fact
 * for this handler instance. The dictionary is shared with the message, so entries added
 * afterwards are carried too.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.DirectCostSchedule;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenADirectCostScheduleItem.ChangesProvisionalSum
{
	public class QueueProvisionalSumsChangedMessageToClients : EventHandlerBase, IHandle<DirectCostScheduleItemProvisionalSumChanged>
	{
		private readonly Dictionary<Guid, decimal?> _provisionalSumByItemId = new Dictionary<Guid, decimal?>();

		public QueueProvisionalSumsChangedMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
		{
		}

		private bool _messageQueued;

		public void Handle(DirectCostScheduleItemProvisionalSumChanged fact)
		{
			if (!_messageQueued)
			{
				UnitOfWork.QueueMessage(new DirectCostScheduleItemProvisionalSumsChangedMessage(fact.ProjectId)
				{
					ProvisionalSumByItemId = _provisionalSumByItemId
				});
				_messageQueued = true;
			}

			// A null sum is stored as null, and a repeated item id keeps only its latest value.
			_provisionalSumByItemId[fact.Item.Id] = fact.Item.ProvisionalSum;
		}
	}
}
