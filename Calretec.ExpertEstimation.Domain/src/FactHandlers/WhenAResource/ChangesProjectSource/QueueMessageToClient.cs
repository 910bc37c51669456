/*
 * Batches project-source changes on resources into one dictionary keyed by resource id, and queues
 * a single ResourceProjectSourceChangedMessage per handler instance. The first fact creates the
 * dictionary and queues the message with that fact's ProjectId; every fact then records its
 * resource's ProjectSource.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Dtos.ProjectManagement;
using Calretec.ExpertEstimation.WebServices.Messages.Resource;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAResource.ChangesProjectSource
{
    public class QueueMessageToClient: EventHandlerBase, IHandle<ResourceProjectSourceChanged>, IHandleFacts
    {
        private bool _messageQueued;
        /// <summary>
        /// Maps each resource id to its ProjectSource. It is null until the first fact creates it.
        /// </summary>
        private Dictionary<Guid, ProjectSource> _resourceDurations;

        public QueueMessageToClient(IUnitOfWork unitOfWork) : base(unitOfWork) { }
        public void Handle(ResourceProjectSourceChanged fact)
        {
            if(!_messageQueued)
            {
                _resourceDurations = new Dictionary<Guid, ProjectSource>();
                UnitOfWork.QueueMessage(new ResourceProjectSourceChangedMessage(fact.ProjectId, _resourceDurations));
                _messageQueued = true;
            }
            // A repeated resource id overwrites the earlier project source.
            _resourceDurations[fact.Resource.Id] = fact.Resource.ProjectSource;
        }
    }
}
