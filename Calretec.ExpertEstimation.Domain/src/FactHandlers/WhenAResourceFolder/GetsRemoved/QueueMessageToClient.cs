/*
 * Reports removed resource folders to clients of the fact's project. The first fact queues one
 * ResourceFolderUpdateMessage with its project id and three folder sets. Each fact, the first
 * included, then adds the DTOs of its removed folders to the removed set, while the created and
 * updated sets stay empty.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.Messages.Resource;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAResourceFolder.GetsRemoved
{
    public class QueueMessageToClient : EventHandlerBase, IHandle<ResourceFoldersRemoved>
    {
        private readonly IResourceDtoDomainService _resourceDtoDomainService;
        /// <summary>
        /// Set after the first message is queued and never reset, so later facts from any project
        /// only add to _removed.
        /// </summary>
        private bool _messageQueued;
        private HashSet<FolderDto> _created = new HashSet<FolderDto>();
        private HashSet<FolderDto> _updated = new HashSet<FolderDto>();
        private HashSet<FolderDto> _removed = new HashSet<FolderDto>();

        public QueueMessageToClient(IUnitOfWork unitOfWork, IResourceDtoDomainService resourceDtoDomainService)
            : base(unitOfWork)
        {
            _resourceDtoDomainService = resourceDtoDomainService;
        }

        public void Handle(ResourceFoldersRemoved fact)
        {
            if (!_messageQueued)
            {
                var msg = new ResourceFolderUpdateMessage(fact.ProjectId, _created, _updated, _removed);
                UnitOfWork.QueueMessage(msg);
                _messageQueued = true;
            }

            // A HashSet keeps one copy of equal FolderDtos, so removing a folder twice within one
            // instance leaves a single entry.
            _removed.AddRange(_resourceDtoDomainService.ToDtos(fact.ProjectId, fact.ResourceFolders));
        }
    }
}
