/*
 * Reports newly created resource folders to clients of the fact's own project. The first fact
 * queues one ResourceFolderUpdateMessage with its project id, three folder sets and the fact's
 * CreatingLockscope. Each fact, the first included, then adds its converted folders to the created
 * set. The updated and removed sets are never filled here.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.Messages.Resource;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAResourceFolder.GetsCreated
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<ResourceCategoryFoldersCreated>
    {
        private readonly IResourceDtoDomainService _resourceDtoDomainService;
        /// <summary>
        /// Set after the first message is queued and never reset; later facts only add folders to
        /// _created.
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

        public void Handle(ResourceCategoryFoldersCreated fact)
        {
            if (!_messageQueued)
            {
                // The project id and lockscope come from the first fact only, even if later facts
                // carry other values.
                var msg = new ResourceFolderUpdateMessage(fact.ProjectId, _created, _updated, _removed, 
                    fact.CreatingLockscope);
                UnitOfWork.QueueMessage(msg);
                _messageQueued = true;
            }

            // A HashSet drops a DTO equal to one it already holds, going by FolderDto's equality.
            _created.AddRange(fact.ResourceFolders.Select(rf => _resourceDtoDomainService.ToDto(fact.ProjectId, rf)));
        }
    }
}
