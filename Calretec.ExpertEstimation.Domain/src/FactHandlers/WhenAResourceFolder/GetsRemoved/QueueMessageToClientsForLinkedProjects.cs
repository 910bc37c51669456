/*
 * Reports removed resource folders to every project that links to the fact's project. For each
 * linked project, the first fact that reaches it creates three folder sets and queues one
 * ResourceFolderUpdateMessage built from them. That fact and later ones add removed-folder DTOs to
 * that project's removed set. Links are queried on every fact, so the set of notified projects can
 * grow as facts arrive. Nothing is queued when no project links in.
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

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAResourceFolder.GetsRemoved
{
    public class QueueMessageToClientsForLinkedProjects : EventHandlerBase, IHandle<ResourceFoldersRemoved>
    {
        private readonly IProjectScheduleQueryDomainService _projectScheduleQueryDomainService;
        private readonly IResourceDtoDomainService _resourceDtoDomainService;
        /// <summary>
        /// Ids of linked projects that already have a queued message; its keys match those of the
        /// three dictionaries below.
        /// </summary>
        private readonly HashSet<Guid> _messageQueued = new HashSet<Guid>();
        private readonly Dictionary<Guid, HashSet<FolderDto>> _created = new Dictionary<Guid, HashSet<FolderDto>>();
        private readonly Dictionary<Guid, HashSet<FolderDto>> _updated = new Dictionary<Guid, HashSet<FolderDto>>();
        private readonly Dictionary<Guid, HashSet<FolderDto>> _removed = new Dictionary<Guid, HashSet<FolderDto>>();

        public QueueMessageToClientsForLinkedProjects(IUnitOfWork unitOfWork, IProjectScheduleQueryDomainService projectScheduleQueryDomainService, IResourceDtoDomainService resourceDtoDomainService) : base(unitOfWork)
        {
            _projectScheduleQueryDomainService = projectScheduleQueryDomainService;
            _resourceDtoDomainService = resourceDtoDomainService;
        }

        public void Handle(ResourceFoldersRemoved fact)
        {
            var linkedProjects = _projectScheduleQueryDomainService.GetProjectsThatLinkToAProject(fact.ProjectId);

            foreach (var linkedProjectId in linkedProjects)
            {
                if (!_messageQueued.Contains(linkedProjectId))
                {
                    // Sets are created only on the first visit to a linked project, so later facts
                    // append to the sets the queued message was built from.
                    _created[linkedProjectId] = new HashSet<FolderDto>();
                    _updated[linkedProjectId] = new HashSet<FolderDto>();
                    _removed[linkedProjectId] = new HashSet<FolderDto>();

                    // The message carries the linked project's id, so each linked project's
                    // clients get their own message.
                    var msg = new ResourceFolderUpdateMessage(linkedProjectId, _created[linkedProjectId], _updated[linkedProjectId], _removed[linkedProjectId]);
                    UnitOfWork.QueueMessage(msg);
                    _messageQueued.Add(linkedProjectId);
                }

                // DTOs are built with the removing project's id and rebuilt for each linked
                // project; three linked projects mean three ToDtos calls for the same folders.
                _removed[linkedProjectId].AddRange(_resourceDtoDomainService.ToDtos(fact.ProjectId, fact.ResourceFolders));
            }
        }
    }
}
