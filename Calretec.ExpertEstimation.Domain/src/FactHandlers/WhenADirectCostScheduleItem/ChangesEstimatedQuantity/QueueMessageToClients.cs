/*
 * Collects estimated-quantity changes of direct cost schedule items into one
 * DirectCostScheduleItemEstimatedQuantitiesChangedMessage per handler instance. The first fact
 * queues it with the project id and the dictionary, and each fact then records its item's
 * EstimatedQuantity, guarded by the flag so no second message is queued.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Direct;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenADirectCostScheduleItem.ChangesEstimatedQuantity
{
    public class QueueMessageToClients :
        EventHandlerBase,
        IHandle<DirectCostScheduleItemEstimatedQuantityChanged>
    {
        private bool _messageQueued;
        private readonly Dictionary<Guid, decimal?> _estimatedQuantityByItemId = new Dictionary<Guid, decimal?>();

        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(DirectCostScheduleItemEstimatedQuantityChanged fact)
        {
            if (!_messageQueued)
            {
                UnitOfWork.QueueMessage(
                    new DirectCostScheduleItemEstimatedQuantitiesChangedMessage(fact.ProjectId)
                    {
                        EstimatedQuantityByItemId = _estimatedQuantityByItemId,
                    });
                _messageQueued = true;
            }

            // The entry is written after the queue step, and its value may be null. Two facts for
            // one item keep only the quantity read on the later call.
            _estimatedQuantityByItemId[fact.Item.Id] = fact.Item.EstimatedQuantity;
        }
    }
}
