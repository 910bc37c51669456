/*
 * Gathers the new mode of every item whose provisional sum changed into one modes-changed message,
 * queued on the first fact for this handler instance.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.DirectCostSchedule;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenADirectCostScheduleItem.ChangesProvisionalSum
{
	public class QueueItemModesChangedMessageToClients : EventHandlerBase, IHandle<DirectCostScheduleItemProvisionalSumChanged>
	{
		private readonly Dictionary<Guid, CostScheduleItemMode> _modeByItemId = new Dictionary<Guid, CostScheduleItemMode>();

		public QueueItemModesChangedMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
		{
		}

		private bool _messageQueued;

		public void Handle(DirectCostScheduleItemProvisionalSumChanged fact)
		{
			if (!_messageQueued)
			{
				// The message shares _modeByItemId rather than taking a snapshot, so entries from
				// this fact and later facts reach the queued message.
				UnitOfWork.QueueMessage(new DirectCostScheduleItemModesChangedMessage(fact.ProjectId)
				{
					ModesById = _modeByItemId
				});
				_messageQueued = true;
			}

			// A repeated item id keeps only its latest mode.
			_modeByItemId[fact.Item.Id] = fact.Item.Mode;
		}
	}
}
