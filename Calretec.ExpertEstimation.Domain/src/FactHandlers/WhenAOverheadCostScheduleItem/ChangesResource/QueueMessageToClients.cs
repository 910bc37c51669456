/*
 * Batches resource changes of overhead schedule items into one client message that maps each item
 * id to its resource id. The message is queued on the first fact and filled by every fact from
 * then on.
 */
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Overhead;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Overhead;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAOverheadCostScheduleItem.ChangesResource
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<OverheadCostScheduleItemResourceChanged>
    {
        private bool _messageQueued;
        /// <summary>
        /// Values are nullable, so an item with no resource id is stored with a null entry rather
        /// than left out.
        /// </summary>
        private readonly Dictionary<Guid, Guid?> _resourceIdByItemId = new Dictionary<Guid, Guid?>();
    
        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(OverheadCostScheduleItemResourceChanged fact)
        {
            if (!_messageQueued)
            {
                UnitOfWork.QueueMessage(new OverheadCostScheduleItemResourcesChangedMessage(fact.ProjectId) { ResourceIdsByItemId = _resourceIdByItemId });
                _messageQueued = true;
            }

            _resourceIdByItemId[fact.Item.Id] = fact.Item.ResourceId;
        }
    }
}
