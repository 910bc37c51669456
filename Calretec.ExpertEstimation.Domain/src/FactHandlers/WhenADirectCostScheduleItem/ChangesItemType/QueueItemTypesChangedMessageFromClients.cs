/*
 * Collects the new item type of each direct cost schedule item whose type changes and queues one
 * client message per handler instance carrying them by item id. The message is queued on the first
 * fact with this handler's dictionary attached. That fact and every later one then add or
 * overwrite their item's entry in the same dictionary.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Direct;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenADirectCostScheduleItem.ChangesItemType
{
    public class QueueItemTypesChangedMessageFromClients: EventHandlerBase, IHandle<DirectCostScheduleItemItemTypeChanged>, IHandleFacts
    {
        private bool _messageQueued;
        /// <summary>
        /// One entry per item id; the last type seen for an item wins.
        /// </summary>
        private readonly Dictionary<Guid, CostScheduleItemType> _itemTypesById = new Dictionary<Guid, CostScheduleItemType>();
        public QueueItemTypesChangedMessageFromClients(IUnitOfWork unitOfWork)
           : base(unitOfWork)
        {
        }

        public void Handle(DirectCostScheduleItemItemTypeChanged fact)
        {
            // Guards against queuing a second message when several items change in one run of this
            // handler instance.
            if (!_messageQueued)
            {
                UnitOfWork.QueueMessage(new DirectCostScheduleItemItemTypesChangedMessage(fact.ProjectId){ItemTypesById = _itemTypesById});
                _messageQueued = true;
            }

            _itemTypesById[fact.Item.Id] = fact.Item.ItemType;
        }
    }
}
