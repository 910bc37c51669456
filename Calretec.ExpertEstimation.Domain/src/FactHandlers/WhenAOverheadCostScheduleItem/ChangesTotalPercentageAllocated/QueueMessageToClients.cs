/*
 * Batches changes to the total percentage allocated of overhead schedule items into a single
 * client message keyed by item id. The message is queued on the first fact with the dictionary
 * that this handler keeps filling afterwards.
 */
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Overhead;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Overhead;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAOverheadCostScheduleItem.ChangesTotalPercentageAllocated
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<OverheadCostScheduleItemTotalPercentageAllocatedChanged>
    {
        private bool _messageQueued;
        /// <summary>
        /// Values are nullable, so an item whose total is null is still included, with a null
        /// entry.
        /// </summary>
        private readonly Dictionary<Guid, decimal?> _totalAllocationsByItemId = new Dictionary<Guid, decimal?>();
    
        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(OverheadCostScheduleItemTotalPercentageAllocatedChanged fact)
        {
            if (!_messageQueued)
            {
                UnitOfWork.QueueMessage(new OverheadCostScheduleItemTotalPercentageAllocationsChangedMessage(fact.ProjectId) { TotalAllocationsByItemId = _totalAllocationsByItemId });
                _messageQueued = true;
            }

            _totalAllocationsByItemId[fact.Item.Id] = fact.Item.TotalPercentageAllocated;
        }
    }
}
