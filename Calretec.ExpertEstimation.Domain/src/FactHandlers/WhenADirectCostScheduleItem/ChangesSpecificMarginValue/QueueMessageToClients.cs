/*
 * Batches specific margin value changes on direct cost schedule items into one client message,
 * queued on the first fact with _marginValuesById attached. Each fact then writes its item's
 * current MarginValue, keyed by item id.
 */
namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenADirectCostScheduleItem.ChangesSpecificMarginValue
{
    using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Direct;
    using Calretec.ExpertEstimation.Domain.Interfaces;
    using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct;
    using System;
    using System.Collections.Generic;


    public class QueueMessageToClients : EventHandlerBase,
                                         IHandle<DirectCostScheduleItemSpecificMarginValueChanged>
    {
        private readonly Dictionary<Guid, decimal> _marginValuesById = new Dictionary<Guid, decimal>();
        private bool _messageQueued;

        public QueueMessageToClients(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        public void Handle(DirectCostScheduleItemSpecificMarginValueChanged fact)
        {
            if (!_messageQueued)
            {
                UnitOfWork.QueueMessage(new DirectCostScheduleItemSpecificMarginValuesChangedMessage(fact.ProjectId) { SpecificMarginValuesByItemId = _marginValuesById });
                _messageQueued = true;
            }

            // Recorded after the queue check so that the very first fact's value also lands in the
            // dictionary given to the message. A repeated item keeps only its last value.
            _marginValuesById[fact.Item.Id] = fact.Item.MarginValue;
        }
    }
}
