/*
 * Gathers applied-factor changes on base resources into one dictionary keyed by resource id, and
 * queues a single BaseResourceAppliedFactorUpdatedMessage for it per handler instance. The message
 * is queued on the first accepted fact, before any entry is written, and takes that fact's
 * ProjectId.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.Resource;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAResource.ChangesAppliedFactor
{
    public class QueueMessageToClients: EventHandlerBase, IHandle<BaseResourceAppliedFactorChanged>, IHandleFacts
    {
        private readonly Dictionary<Guid, decimal> _appliedFactorsByResourceId= new Dictionary<Guid, decimal>();
        private bool _messageQueued;

        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork) { }
        
        public void Handle(BaseResourceAppliedFactorChanged fact)
        {
            // A fact without a base resource is skipped. It neither queues the message nor adds an
            // entry.
            if(fact.BaseResource == null)
            {
                return;
            }

            if(!_messageQueued)
            {
                UnitOfWork.QueueMessage(new BaseResourceAppliedFactorUpdatedMessage(fact.ProjectId, _appliedFactorsByResourceId));
                _messageQueued = true;
            }
            // If a resource changes twice, the later factor overwrites the earlier one.
            _appliedFactorsByResourceId[fact.BaseResource.Id] = fact.BaseResource.AppliedFactor;
        }
    }
}
