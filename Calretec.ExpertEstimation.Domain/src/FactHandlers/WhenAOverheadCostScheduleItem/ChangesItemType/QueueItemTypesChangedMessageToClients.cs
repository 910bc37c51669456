/*
 * Records the new item type of each overhead cost schedule item whose type changes, and queues one
 * item-types-changed message on the first fact this handler instance receives. The message is
 * given the handler's dictionary instance, which every fact, the first included, then writes into.
 * The project Id sent is the first fact's.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Overhead;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Overhead;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAOverheadCostScheduleItem.ChangesItemType
{
	public class QueueItemTypesChangedMessageToClients : EventHandlerBase,
														 IHandle<OverheadCostScheduleItemItemTypeChanged>
	{
		private bool                                         _messageQueued;
		private readonly Dictionary<Guid, CostScheduleItemType> _itemTypesById = new Dictionary<Guid, CostScheduleItemType>();

		public QueueItemTypesChangedMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork) { }

		public void Handle(OverheadCostScheduleItemItemTypeChanged fact)
		{
			// Queue the message the first time
			if (!_messageQueued)
			{
				UnitOfWork.QueueMessage(new OverheadCostScheduleItemItemTypesChangedMessage(fact.ProjectId)
										{
											ItemTypesById = _itemTypesById
										});
				_messageQueued = true;
			}

			// Indexer assignment: a duplicate item Id replaces the earlier type instead of
			// throwing.
			_itemTypesById[fact.Item.Id] = fact.Item.ItemType;
		}
	}
}
