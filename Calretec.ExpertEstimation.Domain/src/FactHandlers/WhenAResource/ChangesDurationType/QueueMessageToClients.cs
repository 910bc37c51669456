/*
 * Batches duration-type changes on group resources into one dictionary of DurationPeriodLength
 * values keyed by resource id. The first fact creates the dictionary and queues a single
 * GroupResourceDurationTypeChangedMessage for that fact's project; each fact, the first included,
 * then records its resource's duration type.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.WebServices.Messages.Resource;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAResource.ChangesDurationType
{
    public class QueueMessageToClients: EventHandlerBase, IHandle<GroupResourceDurationTypeChanged>, IHandleFacts
    {
        private bool _messageQueued;
        private Dictionary<Guid, DurationPeriodLength> _resourceDurationTypes;

        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork) { }
        public void Handle(GroupResourceDurationTypeChanged fact)
        {
            if(!_messageQueued)
            {
                // Created lazily on the first fact, before the message that receives it is queued.
                _resourceDurationTypes = new Dictionary<Guid, DurationPeriodLength>();
                UnitOfWork.QueueMessage(new GroupResourceDurationTypeChangedMessage(fact.ProjectId, _resourceDurationTypes));
                _messageQueued = true;
            }
            // A later change for the same resource replaces the earlier duration type.
            _resourceDurationTypes[fact.Resource.Id] = fact.Resource.DurationType;
        }
    }
}
