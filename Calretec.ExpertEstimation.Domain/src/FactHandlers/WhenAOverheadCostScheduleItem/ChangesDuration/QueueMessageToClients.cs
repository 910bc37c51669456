using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Overhead;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Overhead;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAOverheadCostScheduleItem.ChangesDuration
{
	/// <summary>
	///     Queue a message to clients of all (changed) overhead cost schedule item durations.
	/// </summary>
	public class QueueMessageToClients : EventHandlerBase, IHandle<OverheadCostScheduleItemDurationChanged>
	{
		/// <summary>
		/// Shared by reference with the queued message. The last duration per item wins, and a null
		/// duration is sent as null.
		/// </summary>
		private readonly Dictionary<Guid, decimal?> _durationsByItemId = new Dictionary<Guid, decimal?>();

		private bool _messageQueued;

		public QueueMessageToClients(IUnitOfWork unitOfWork)
			: base(unitOfWork)
		{
		}

		public void Handle(OverheadCostScheduleItemDurationChanged fact)
		{
			//We can handle all properties in one message, so we don't need to queue one for each fact
			if (!_messageQueued)
			{
				UnitOfWork.QueueMessage(new OverheadCostScheduleItemDurationsChangedMessage(fact.ProjectId)
				{
					DurationsByItemId = _durationsByItemId
				});
				// Guards against queueing a second durations message for later facts.
				_messageQueued = true;
			}

			//Update the value to be sent
			_durationsByItemId[fact.Item.Id] = fact.Item.Duration;
		}
	}
}
