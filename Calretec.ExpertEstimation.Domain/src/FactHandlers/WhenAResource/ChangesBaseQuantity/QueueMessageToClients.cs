/*
 * Batches base-quantity changes on group resources into one dictionary keyed by resource id, and
 * queues a single GroupResourceBaseQuanityUpdatedMessage per handler instance. The message is
 * queued on the first fact that has a group resource and uses that fact's ProjectId; later facts
 * only add or overwrite entries.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.Resource;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAResource.ChangesBaseQuantity
{
    public class QueueMessageToClients: EventHandlerBase, IHandle<GroupResourceBaseQuantityChanged>, IHandleFacts
    {
        private readonly Dictionary<Guid, decimal> _baseQuantityByResourceId= new Dictionary<Guid, decimal>();
        private bool _messageQueued;

        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork) { }
        public void Handle(GroupResourceBaseQuantityChanged fact)
        {
            // Facts with a null GroupResource are ignored, so they never trigger the queueing
            // below.
            if(fact.GroupResource == null)
            {
                return;
            }

            if(!_messageQueued)
            {
                UnitOfWork.QueueMessage(new GroupResourceBaseQuanityUpdatedMessage(fact.ProjectId, _baseQuantityByResourceId));
                _messageQueued = true;
            }
            // The last quantity seen per resource wins. For example, 5 then 8 for the same
            // resource leaves 8.
            _baseQuantityByResourceId[fact.GroupResource.Id] = fact.GroupResource.BaseQuantity;
        }
    }
}
