/*
 * Reports a renamed resource folder to clients of the fact's project. The first fact queues one
 * ResourceFolderUpdateMessage with its project id and three folder sets. Each fact, the first
 * included, then adds the renamed folder's DTO to the updated set, while the created and removed
 * sets stay empty.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.WebServices.Messages.Resource;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAResourceFolder.GetsRenamed
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<ResourceFolderRenamed>
    {
        private readonly IResourceDtoDomainService _resourceDtoDomainService;
        /// <summary>
        /// Set after the first message is queued and never reset, so later renames only add to
        /// _updated.
        /// </summary>
        private bool _messageQueued;
        private HashSet<FolderDto> _created = new HashSet<FolderDto>();
        private HashSet<FolderDto> _updated = new HashSet<FolderDto>();
        private HashSet<FolderDto> _removed = new HashSet<FolderDto>();

        public QueueMessageToClients(IUnitOfWork unitOfWork, IResourceDtoDomainService resourceDtoDomainService) 
            : base(unitOfWork)
        {
            _resourceDtoDomainService = resourceDtoDomainService;
        }

        public void Handle(ResourceFolderRenamed fact)
        {
            if (!_messageQueued)
            {
                var msg = new ResourceFolderUpdateMessage(fact.ProjectId, _created, _updated, _removed);
                UnitOfWork.QueueMessage(msg);
                _messageQueued = true;
            }

            // HashSet.Add leaves the set unchanged when an equal FolderDto is already present, so
            // what a second rename of one folder adds depends on FolderDto's equality.
            _updated.Add(_resourceDtoDomainService.ToDto(fact.ProjectId, fact.ResourceFolder));
        }
    }
}
