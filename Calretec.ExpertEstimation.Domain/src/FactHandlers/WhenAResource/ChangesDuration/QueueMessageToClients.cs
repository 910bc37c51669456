/*
 * Batches duration changes on group resources into one dictionary and queues a single
 * GroupResourceDurationChangedMessage per handler instance. The first fact creates the dictionary
 * and queues the message with its ProjectId; every fact, including the first, then records its
 * resource's duration.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.Resource;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAResource.ChangesDuration
{
    public class QueueMessageToClients: EventHandlerBase, IHandle<GroupResourceDurationChanged>, IHandleFacts
    {
        private bool _messageQueued;
        private Dictionary<Guid, decimal?> _resourceDurations;

        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork) { }
        public void Handle(GroupResourceDurationChanged fact)
        {
            if(!_messageQueued)
            {
                // Created on the first fact, so the field stays null until a fact arrives.
                _resourceDurations = new Dictionary<Guid, decimal?>();
                UnitOfWork.QueueMessage(new GroupResourceDurationChangedMessage(fact.ProjectId, _resourceDurations));
                _messageQueued = true;
            }
            // Values are nullable, so a resource with no duration is recorded as null. A repeated
            // resource id overwrites its earlier value.
            _resourceDurations[fact.Resource.Id] = fact.Resource.Duration;
        }
    }
}
