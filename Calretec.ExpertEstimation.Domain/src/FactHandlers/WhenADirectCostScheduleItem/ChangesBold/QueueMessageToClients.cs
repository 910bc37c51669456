/*
 * Gathers the bold flag of each direct cost schedule item that changes into one client message per
 * handler instance, keyed by item id. The message is queued on the first fact, before any flag is
 * recorded, and each fact then sets its item's entry, a later fact for the same item replacing the
 * earlier flag.
 */
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Direct;
using Calretec.ExpertEstimation.Domain.FactHandlers.Base;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenADirectCostScheduleItem.ChangesBold
{
	public class QueueMessageToClients : EventHandlerBase, IHandle<DirectCostScheduleItemBoldChanged>
	{
		private bool _messageQueued;
		private readonly Dictionary<Guid, bool> _boldsById = new Dictionary<Guid, bool>();

		public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
		{
		}

		public void Handle(DirectCostScheduleItemBoldChanged fact)
		{
			if (_messageQueued == false)
			{
				UnitOfWork.QueueMessage(new DirectCostScheduleItemBoldsChangedMessage(fact.ProjectId) { BoldsById = _boldsById });
				_messageQueued = true;
			}

			_boldsById[fact.Item.Id] = fact.Item.Bold;
		}
	}
}
