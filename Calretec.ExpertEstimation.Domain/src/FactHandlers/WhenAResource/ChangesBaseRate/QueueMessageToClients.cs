/*
 * Batches base-rate changes on base resources into one resource-id-to-rate dictionary, and queues
 * a single BaseResourceBaseRateUpdatedMessage for the first accepted fact's project. That message
 * is queued once, before the dictionary gets its first entry.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.Resource;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAResource.ChangesBaseRate
{
    public class QueueMessageToClients: EventHandlerBase, IHandle<BaseResourceBaseRateUpdated>, IHandleFacts
    {
        private readonly Dictionary<Guid, decimal> _baseRatesByResourceId= new Dictionary<Guid, decimal>();
        private bool _messageQueued;

        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork) { }
        public void Handle(BaseResourceBaseRateUpdated fact)
        {
            // A fact without a base resource returns early, without queueing or recording
            // anything.
            if(fact.BaseResource == null)
            {
                return;
            }

            if(!_messageQueued)
            {
                UnitOfWork.QueueMessage(new BaseResourceBaseRateUpdatedMessage(fact.ProjectId, _baseRatesByResourceId));
                _messageQueued = true;
            }
            // Overwrites any earlier rate for the same resource. Rates 10 then 12 leave 12 in the
            // dictionary.
            _baseRatesByResourceId[fact.BaseResource.Id] = fact.BaseResource.BaseRate;
        }
    }
}
