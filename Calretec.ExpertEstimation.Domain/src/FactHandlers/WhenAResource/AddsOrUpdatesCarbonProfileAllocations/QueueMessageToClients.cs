/*
 * Collects carbon profile allocation changes and reports them to clients in one message per
 * handler instance. The first fact handled queues a ResourceCarbonProfileAllocationsChangedMessage
 * with that fact's project id and the handler's list. Every fact, the first included, then appends
 * an entry for its resource. Queuing runs before the append, so every entry is added after the
 * message is queued, and it reaches clients only through the list the message was given.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.WebServices.Messages.Resource;
using Calretec.ExpertEstimation.WebServices.Messages.Resource.NestedCollectionDtos;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAResource.AddsOrUpdatesCarbonProfileAllocations
{
    public sealed class QueueMessageToClients : EventHandlerBase, IHandle<BaseResourceCarbonProfileAllocationsChanged>
    {
        /// <summary>
        /// Set once the first message is queued and never reset, so each later fact only appends to
        /// the list.
        /// </summary>
        private bool _messageQueued;
        private readonly List<ResourceCarbonAllocationDto> _resourceCarbonAllocations = new List<ResourceCarbonAllocationDto>();

        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(BaseResourceCarbonProfileAllocationsChanged fact)
        {
            QueueMessageToClientIfRequired(fact);

            var updated = CarbonProfileAllocationDto.Create(fact.BaseResource.CarbonProfileAllocations);
            // The entry pairs the resource's current allocations with the fact's OldValues, both
            // converted by the same DTO factory.
            var old = CarbonProfileAllocationDto.Create(fact.OldValues);
            _resourceCarbonAllocations.Add(new ResourceCarbonAllocationDto(fact.BaseResource.Id, updated, old));
        }

        private void QueueMessageToClientIfRequired(BaseResourceCarbonProfileAllocationsChanged fact)
        {
            if (_messageQueued)
                return;

            // The project id comes from the first fact only, so a later fact for another project
            // handled by this instance still goes into this message's list.
            var msg = new ResourceCarbonProfileAllocationsChangedMessage(fact.ProjectId)
            {
                ResourceCarbonAllocations = _resourceCarbonAllocations
            };
            UnitOfWork.QueueMessage(msg);
            _messageQueued = true;
        }
    }
}
