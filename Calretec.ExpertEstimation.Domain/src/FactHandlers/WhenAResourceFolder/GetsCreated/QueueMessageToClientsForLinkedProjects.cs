/*
 * Reports newly created resource folders to every project that links to the fact's project. For
 * each linked project, the first fact that reaches it creates three folder sets and queues one
 * ResourceFolderUpdateMessage built from them. Later facts reaching the same project add to the
 * same created set. The linked projects are looked up again on every fact, so a project first
 * returned by a later fact gets its message then. Nothing is queued when no project links in.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.Messages.Resource;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAResourceFolder.GetsCreated
{
    public class QueueMessageToClientsForLinkedProjects : EventHandlerBase, IHandle<ResourceCategoryFoldersCreated>
    {
        private readonly IProjectScheduleQueryDomainService _projectScheduleQueryDomainService;
        private readonly IResourceDtoDomainService _resourceDtoDomainService;
        /// <summary>
        /// Ids of linked projects that already have a queued message; together with the
        /// dictionaries below it gives one message and one set group per linked project.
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

        public void Handle(ResourceCategoryFoldersCreated fact)
        {
            var linkedProjects = _projectScheduleQueryDomainService.GetProjectsThatLinkToAProject(fact.ProjectId);

            foreach (var linkedProjectId in linkedProjects)
            {
                if (!_messageQueued.Contains(linkedProjectId))
                {
                    // Sets are created only on the first visit to a linked project; replacing them
                    // later would leave the queued message's sets without the new folders.
                    _created[linkedProjectId] = new HashSet<FolderDto>();
                    _updated[linkedProjectId] = new HashSet<FolderDto>();
                    _removed[linkedProjectId] = new HashSet<FolderDto>();

                    // Unlike the own-project handler, no lockscope is passed here.
                    var msg = new ResourceFolderUpdateMessage(linkedProjectId, _created[linkedProjectId], _updated[linkedProjectId], _removed[linkedProjectId]);
                    UnitOfWork.QueueMessage(msg);
                    _messageQueued.Add(linkedProjectId);
                }

                // DTOs are built with the source project id, not the linked one, and are rebuilt
                // for each linked project; two linked projects mean two ToDtos calls for the same
                // folders.
                _created[linkedProjectId].AddRange(_resourceDtoDomainService.ToDtos(fact.ProjectId, fact.ResourceFolders));
            }
        }
    }
}
