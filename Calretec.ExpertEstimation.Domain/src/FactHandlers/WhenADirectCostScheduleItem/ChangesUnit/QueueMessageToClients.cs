/*
 * Batches unit changes on direct cost schedule items into one client message. The first fact
 * queues the message with _unitsByItemId, and each fact then writes its item's Unit string under
 * the item's id.
 */
namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenADirectCostScheduleItem.ChangesUnit
{
    using System;
    using System.Collections.Generic;
    using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Direct;
    using Calretec.ExpertEstimation.Domain.Interfaces;
    using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct;


    public class QueueMessageToClients : EventHandlerBase,
                                         IHandle<DirectCostScheduleItemUnitChanged>
    {
        private readonly Dictionary<Guid, string> _unitsByItemId = new Dictionary<Guid, string>();
        private bool _messageQueued;

        public QueueMessageToClients(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        public void Handle(DirectCostScheduleItemUnitChanged fact)
        {
            if (!_messageQueued)
            {
                UnitOfWork.QueueMessage(new DirectCostScheduleItemUnitsChangedMessage(fact.ProjectId) { UnitsByItemId = _unitsByItemId });
                _messageQueued = true;
            }

            // Written after the queue check so the first fact's unit is included too. A second
            // change to the same item overwrites the first.
            _unitsByItemId[fact.Item.Id] = fact.Item.Unit;
        }
    }
}
