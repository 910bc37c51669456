/*
 * Batches the new item number of each overhead cost schedule item whose number changed into one
 * message queued for clients. The first fact queues the message with this handler's empty
 * dictionary. Each fact, the first included, then writes its item's number under the item id, so
 * items A, B and then A again leave two entries, with A holding its latest number.
 */
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Overhead;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Overhead;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAOverheadCostScheduleItem.ChangesItemNumber
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<OverheadCostScheduleItemNumberChanged>
    {
        private bool _messageQueued;

        private readonly Dictionary<Guid, string> _itemNumbersByItemId = new Dictionary<Guid, string>();

        public QueueMessageToClients(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        public void Handle(OverheadCostScheduleItemNumberChanged fact)
        {
            if (_messageQueued == false)
            {
                UnitOfWork.QueueMessage(new OverheadCostScheduleItemNumbersChangedMessage(fact.ProjectId)
                {
                    ItemNumbersByItemId = _itemNumbersByItemId
                });

                _messageQueued = true;
            }

            _itemNumbersByItemId[fact.Item.Id] = fact.Item.ItemNumber;
        }
    }
}
