using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Overhead;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Overhead;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAOverheadCostScheduleItem.ChangesEstimatedQuantity
{
	/// <summary>
	///     Queue a message to clients of all (changed) overhead cost schedule item estimated quantities.
	/// </summary>
	public class QueueMessageToClients : EventHandlerBase, IHandle<OverheadCostScheduleItemEstimatedQuantityChanged>
	{
		/// <summary>
		/// Keyed by item id, so an item changed several times keeps only its latest quantity. The
		/// queued message holds this same dictionary, so entries added after queueing are still
		/// sent.
		/// </summary>
		private readonly Dictionary<Guid, decimal?> _estimatedQuantityByItemId = new Dictionary<Guid, decimal?>();

		private bool _messageQueued;

		public QueueMessageToClients(IUnitOfWork unitOfWork)
			: base(unitOfWork)
		{
		}

		public void Handle(OverheadCostScheduleItemEstimatedQuantityChanged fact)
		{
			//We can handle all properties in one message, so we don't need to queue one for each fact
			if (!_messageQueued)
			{
				UnitOfWork.QueueMessage(new OverheadCostScheduleItemEstimatedQuantitiesChangedMessage(fact.ProjectId)
				{
					EstimatedQuantityByItemId = _estimatedQuantityByItemId
				});
				// Set once per handler instance, so only one message is queued however many
				// quantity facts arrive.
				_messageQueued = true;
			}

			//Update the value to be sent
			_estimatedQuantityByItemId[fact.Item.Id] = fact.Item.EstimatedQuantity;
		}
	}
}
