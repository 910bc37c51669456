/*
 * Gathers resource changes on direct cost schedule items into one client message. The first fact
 * queues that message with the shared dictionary, and each fact writes its item's resource id by
 * item id.
 */
namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenADirectCostScheduleItem.ChangesResource
{
    using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Direct;
    using Calretec.ExpertEstimation.Domain.Interfaces;
    using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct;
    using System;
    using System.Collections.Generic;


    public class QueueMessageToClients : EventHandlerBase,
                                         IHandle<DirectCostScheduleItemResourceChanged>
    {
        /// <summary>
        /// Values are nullable, so an item whose ResourceId is null is still sent, as a null entry,
        /// rather than left out. A repeated item keeps its last value.
        /// </summary>
        private readonly Dictionary<Guid, Guid?> _resourceIdByItemId = new Dictionary<Guid, Guid?>();
        private bool _messageQueued;

        public QueueMessageToClients(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        public void Handle(DirectCostScheduleItemResourceChanged fact)
        {
            if (!_messageQueued)
            {
                UnitOfWork.QueueMessage(new DirectCostScheduleItemResourcesChangedMessage(fact.ProjectId) { ResourceIdsByItemId = _resourceIdByItemId });
                _messageQueued = true;
            }

            _resourceIdByItemId[fact.Item.Id] = fact.Item.ResourceId;
        }
    }
}
