/*
 * Sends clients the total percentage allocated for each direct cost schedule item whose allocation
 * changed, batched into one message. The first fact queues the message with
 * _totalAllocationsByItemId, and each fact writes its item's value there.
 */
namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenADirectCostScheduleItem.ChangesTotalPercentageAllocated
{
    using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Direct;
    using Calretec.ExpertEstimation.Domain.Interfaces;
    using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct;
    using System;
    using System.Collections.Generic;


    public class QueueMessageToClients : EventHandlerBase,
                                         IHandle<DirectCostScheduleItemTotalPercentageAllocatedChanged>
    {
        /// <summary>
        /// Values are nullable decimals, so a null TotalPercentageAllocated reaches clients as a
        /// null entry. A second fact for the same item replaces the first.
        /// </summary>
        private readonly Dictionary<Guid, decimal?> _totalAllocationsByItemId = new Dictionary<Guid, decimal?>();
        private bool _messageQueued;

        public QueueMessageToClients(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        public void Handle(DirectCostScheduleItemTotalPercentageAllocatedChanged fact)
        {
            if (!_messageQueued)
            {
                UnitOfWork.QueueMessage(new DirectCostScheduleItemTotalPercentageAllocationsChangedMessage(fact.ProjectId) { TotalAllocationsByItemId = _totalAllocationsByItemId });
                _messageQueued = true;
            }

            _totalAllocationsByItemId[fact.Item.Id] = fact.Item.TotalPercentageAllocated;
        }
    }
}
