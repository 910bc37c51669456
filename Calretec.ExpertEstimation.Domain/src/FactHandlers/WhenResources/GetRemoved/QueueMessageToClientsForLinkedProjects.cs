/*
 * Turns each ResourcesRemoved fact into resource DTOs and gathers them in a per-instance
 * dictionary keyed by resource id. It then queues one ResourcesUpdatedMessage for every project
 * that links to the fact's project. Messages are queued only for the first fact this instance
 * handles. Later facts only update the same dictionary instance that was handed to those messages.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.Resource;
using Calretec.ExpertEstimation.WebServices.Resource;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenResources.GetRemoved
{
    public class QueueMessageToClientsForLinkedProjects : EventHandlerBase, IHandle<ResourcesRemoved>
    {
        private readonly IProjectScheduleQueryDomainService _projectScheduleQueryDomainService;
        private readonly IResourceDtoDomainService _resourceDtoDomainService;
        /// <summary>
        /// Becomes true after the first fact and stays true, so linked projects are looked up for
        /// the first fact's project only.
        /// </summary>
        private bool _messageQueued;
        /// <summary>
        /// Keyed by resource id, so a resource removed in two facts keeps only its latest DTO.
        /// </summary>
        private readonly Dictionary<Guid, ResourceDto> _removedResources = new Dictionary<Guid, ResourceDto>();

        public QueueMessageToClientsForLinkedProjects(IUnitOfWork unitOfWork, IProjectScheduleQueryDomainService projectScheduleQueryDomainService, IResourceDtoDomainService resourceDtoDomainService) : base(unitOfWork)
        {
            _projectScheduleQueryDomainService = projectScheduleQueryDomainService;
            _resourceDtoDomainService = resourceDtoDomainService;
        }

        public void Handle(ResourcesRemoved fact)
        {
            Handle(fact.ProjectId, fact.Resources);
        }

        private void Handle(Guid projectId, IResource[] resources)
        {
            foreach (var resourceDto in _resourceDtoDomainService.ToDtosWithResults(resources, projectId))
            {
                // Indexer assignment adds a new id or overwrites an existing one, so duplicate ids
                // never throw.
                _removedResources[resourceDto.Id] = resourceDto;
            }

            // Later facts still record their DTOs above but queue no new messages.
            if (_messageQueued)
            {
                return;
            }

            var projectsThatLinkToAProject = _projectScheduleQueryDomainService.GetProjectsThatLinkToAProject(projectId);

            foreach (var projectThatLinksToAProject in projectsThatLinkToAProject)
            {
                // The removed resources go in the last dictionary slot; the first two slots get
                // fresh empty dictionaries.
                UnitOfWork.QueueMessage(new ResourcesUpdatedMessage(projectThatLinksToAProject, new Dictionary<Guid, ResourceDto>(), new Dictionary<Guid, ResourceDto>(), _removedResources));
            }

            _messageQueued = true;
        }
    }
}
