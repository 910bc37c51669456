using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Overhead;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Overhead;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAOverheadCostScheduleItem.ChangesDurationType
{
	/// <summary>
	///     Queue a message to clients of all (changed) overhead cost schedule item duration types.
	/// </summary>
	public class QueueMessageToClients : EventHandlerBase, IHandle<OverheadCostScheduleItemDurationTypeChanged>
	{
		/// <summary>
		/// The queued message holds this dictionary by reference, so types added by later facts
		/// still reach clients. The latest type per item wins.
		/// </summary>
		private readonly Dictionary<Guid, DurationPeriodLength> _durationTypesByItemId =
			new Dictionary<Guid, DurationPeriodLength>();

		private bool _messageQueued;

		public QueueMessageToClients(IUnitOfWork unitOfWork)
			: base(unitOfWork)
		{
		}

		public void Handle(OverheadCostScheduleItemDurationTypeChanged fact)
		{
			//We can handle all properties in one message, so we don't need to queue one for each fact
			if (!_messageQueued)
			{
				UnitOfWork.QueueMessage(new OverheadCostScheduleItemDurationTypesChangedMessage(fact.ProjectId)
				{
					DurationTypesByItemId = _durationTypesByItemId
				});
				// Only the first fact queues the message. Later facts just update the shared
				// dictionary.
				_messageQueued = true;
			}

			//Update the value to be sent
			_durationTypesByItemId[fact.Item.Id] = fact.Item.DurationType;
		}
	}
}
