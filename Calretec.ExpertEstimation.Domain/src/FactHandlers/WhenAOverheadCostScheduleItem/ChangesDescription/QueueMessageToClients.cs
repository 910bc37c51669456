using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Overhead;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Overhead;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAOverheadCostScheduleItem.ChangesDescription
{
	/// <summary>
	///     Queue a message to clients of all (changed) overhead cost schedule item descriptions.
	/// </summary>
	public class QueueMessageToClients : EventHandlerBase, IHandle<OverheadCostScheduleItemDescriptionChanged>
	{
		/// <summary>
		/// Shared by reference with the queued message. The latest description per item wins, and a
		/// null description is sent as null.
		/// </summary>
		private readonly Dictionary<Guid, string> _descriptionsByItemId = new Dictionary<Guid, string>();

		private bool _messageQueued;

		public QueueMessageToClients(IUnitOfWork unitOfWork)
			: base(unitOfWork)
		{
		}

		public void Handle(OverheadCostScheduleItemDescriptionChanged fact)
		{
			//We can handle all properties in one message, so we don't need to queue one for each fact
			if (!_messageQueued)
			{
				UnitOfWork.QueueMessage(new OverheadCostScheduleItemDescriptionsChangedMessage(fact.ProjectId)
				{
					DescriptionsByItemId = _descriptionsByItemId
				});
				// Guards against a second descriptions message for later facts.
				_messageQueued = true;
			}

			//Update the value to be sent
			_descriptionsByItemId[fact.Item.Id] = fact.Item.Description;
		}
	}
}
