/*
 * Batches IsQuotedRate flag changes on base resources into one resource-id-to-bool dictionary, and
 * queues a single BaseResourceIsQuotedRateUpdatedMessage for the first accepted fact's project.
 * Later facts only add or overwrite entries.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.Resource;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAResource.ChangesIsQuotedRate
{
    public class QueueMessageToClients: EventHandlerBase, IHandle<BaseResourceIsQuotedRateChanged>, IHandleFacts
    {
        private readonly Dictionary<Guid, bool> _isQuotedRateByResourceId= new Dictionary<Guid, bool>();
        private bool _messageQueued;

        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork) { }
        public void Handle(BaseResourceIsQuotedRateChanged fact)
        {
            // A fact without a base resource is skipped, so it cannot be the one that queues the
            // message.
            if(fact.BaseResource == null)
            {
                return;
            }

            if(!_messageQueued)
            {
                UnitOfWork.QueueMessage(new BaseResourceIsQuotedRateUpdatedMessage(fact.ProjectId, _isQuotedRateByResourceId));
                _messageQueued = true;
            }
            // The last flag seen wins. For example, true then false for the same resource leaves
            // false.
            _isQuotedRateByResourceId[fact.BaseResource.Id] = fact.BaseResource.IsQuotedRate;
        }
    }
}
