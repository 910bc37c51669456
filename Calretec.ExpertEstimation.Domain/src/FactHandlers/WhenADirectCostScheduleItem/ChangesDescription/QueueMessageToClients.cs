/*
 * Gathers the new description of each direct cost schedule item that changes into one client
 * message per handler instance, keyed by item id. The message is queued on the first fact with its
 * dictionary still empty, and each fact then writes its item's description, replacing any earlier
 * one for that item.
 */
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Direct;
using Calretec.ExpertEstimation.Domain.FactHandlers.Base;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenADirectCostScheduleItem.ChangesDescription
{
	public class QueueMessageToClients : EventHandlerBase, IHandle<DirectCostScheduleItemDescriptionChanged>
	{
		private bool _messageQueued;
		private readonly Dictionary<Guid, string> _descriptionsByItemId = new Dictionary<Guid, string>();

		public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
		{
		}

		public void Handle(DirectCostScheduleItemDescriptionChanged fact)
		{
			if (_messageQueued == false)
			{
				UnitOfWork.QueueMessage(new DirectCostScheduleItemDescriptionsChangedMessage(fact.ProjectId) { DescriptionsByItemId = _descriptionsByItemId});
				_messageQueued = true;
			}

			_descriptionsByItemId[fact.Item.Id] = fact.Item.Description;
		}
	}
}
