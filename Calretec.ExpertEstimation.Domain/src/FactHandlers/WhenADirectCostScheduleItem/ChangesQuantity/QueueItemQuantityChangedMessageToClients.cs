/*
 * Collects each changed item's new quantity, and whether it has ineligible cost estimate lines,
 * into one quantities-changed message per handler instance, queued on the first fact. Both
 * dictionaries are handed to the message, so entries from later facts reach it.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Direct;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenADirectCostScheduleItem.ChangesQuantity
{
	public class QueueItemQuantityChangedMessageToClients : EventHandlerBase, IHandle<DirectCostScheduleItemQuantityChanged>
	{
		private readonly Dictionary<Guid, decimal?> _quantitiesByItemId = new Dictionary<Guid, decimal?>();
		/// <summary>
		/// This map is filled from the fact itself rather than from the item, unlike the quantity
		/// map.
		/// </summary>
		private readonly Dictionary<Guid, bool> _ineligibleCostEstimateLinesExistByItemId = new Dictionary<Guid, bool>();

		public QueueItemQuantityChangedMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
		{
		}

		private bool _messageQueued;

		public void Handle(DirectCostScheduleItemQuantityChanged fact)
		{
			if (!_messageQueued)
			{
				UnitOfWork.QueueMessage(new DirectCostScheduleItemQuantitiesChangedMessage(fact.ProjectId)
				{
					QuantitiesByItemId = _quantitiesByItemId,
					IneligibleCostEstimateLinesExistByItemId = _ineligibleCostEstimateLinesExistByItemId
				});
				_messageQueued = true;
			}

			// Repeated ids keep the latest values, and a null quantity is stored as null.
			_quantitiesByItemId[fact.Item.Id] = fact.Item.Quantity;
			_ineligibleCostEstimateLinesExistByItemId[fact.Item.Id] = fact.IneligibleCostEstimateLinesExist;
		}
	}
}
