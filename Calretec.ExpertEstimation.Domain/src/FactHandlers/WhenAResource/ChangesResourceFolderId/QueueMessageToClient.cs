/*
 * Batches folder changes for allocated resources into a resource-id-to-folder-id dictionary, and
 * queues one ResourceFolderAllocationsChangedMessage per handler instance. The first fact queues
 * the message with that fact's ProjectId; every fact then records its resource's FolderId, and a
 * repeated resource id overwrites its earlier folder.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.Resource;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAResource.ChangesResourceFolderId
{
    public class QueueMessageToClient: EventHandlerBase, IHandle<AllocatedResourceFolderIdChanged>, IHandleFacts
    {
        private bool _messageQueued;
        private Dictionary<Guid, Guid> _resourceToFolderMapping = new Dictionary<Guid, Guid>();
        
        public QueueMessageToClient(IUnitOfWork unitOfWork) : base(unitOfWork) { }
        public void Handle(AllocatedResourceFolderIdChanged fact)
        {
            if(!_messageQueued)
            {
                // Replaces the dictionary created by the field initializer, so the message
                // receives a fresh instance, and all later entries go into that instance.
                _resourceToFolderMapping = new Dictionary<Guid, Guid>();
                UnitOfWork.QueueMessage(new ResourceFolderAllocationsChangedMessage(fact.ProjectId, _resourceToFolderMapping));
                _messageQueued = true;
            }
            _resourceToFolderMapping[fact.Resource.Id] = fact.Resource.FolderId;
        }
    }
}
