/*
 * Reports a renamed resource folder to every project that links to the fact's project. For each
 * linked project, the first fact that reaches it creates three folder sets and queues one
 * ResourceFolderUpdateMessage built from them. That fact and later ones add the renamed folder's
 * DTO to that project's updated set. Links are queried on every fact, so a project that starts
 * linking between facts gets its message on the next fact. Nothing is queued when no project links
 * in.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.WebServices.Messages.Resource;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAResourceFolder.GetsRenamed
{
    public class QueueMessageToClientsForLinkedProjects : EventHandlerBase, IHandle<ResourceFolderRenamed>
    {
        private readonly IProjectScheduleQueryDomainService _projectScheduleQueryDomainService;
        private readonly IResourceDtoDomainService _resourceDtoDomainService;
        /// <summary>
        /// Ids of linked projects that already have a queued message; the dictionaries below hold
        /// that project's sets under the same id.
        /// </summary>
        private readonly HashSet<Guid> _messageQueued = new HashSet<Guid>();
        private readonly Dictionary<Guid, HashSet<FolderDto>> _created = new Dictionary<Guid, HashSet<FolderDto>>();
        private readonly Dictionary<Guid, HashSet<FolderDto>> _updated = new Dictionary<Guid, HashSet<FolderDto>>();
        private readonly Dictionary<Guid, HashSet<FolderDto>> _removed = new Dictionary<Guid, HashSet<FolderDto>>();

        public QueueMessageToClientsForLinkedProjects(IUnitOfWork unitOfWork, IProjectScheduleQueryDomainService projectScheduleQueryDomainService, IResourceDtoDomainService resourceDtoDomainService)
            : base(unitOfWork)
        {
            _projectScheduleQueryDomainService = projectScheduleQueryDomainService;
            _resourceDtoDomainService = resourceDtoDomainService;
        }

        public void Handle(ResourceFolderRenamed fact)
        {
            var linkedProjects = _projectScheduleQueryDomainService.GetProjectsThatLinkToAProject(fact.ProjectId);

            foreach (var linkedProjectId in linkedProjects)
            {
                if (!_messageQueued.Contains(linkedProjectId))
                {
                    // Sets are created only on the first visit to a linked project, so later facts
                    // add to the sets the queued message was built from.
                    _created[linkedProjectId] = new HashSet<FolderDto>();
                    _updated[linkedProjectId] = new HashSet<FolderDto>();
                    _removed[linkedProjectId] = new HashSet<FolderDto>();

                    var msg = new ResourceFolderUpdateMessage(linkedProjectId, _created[linkedProjectId], _updated[linkedProjectId], _removed[linkedProjectId]);
                    UnitOfWork.QueueMessage(msg);
                    _messageQueued.Add(linkedProjectId);
                }

                // The DTO is built with the renaming project's id and rebuilt once per linked
                // project; for two linked projects the same folder is converted twice.
                _updated[linkedProjectId].Add(_resourceDtoDomainService.ToDto(fact.ProjectId, fact.ResourceFolder));
            }
        }
    }
}
