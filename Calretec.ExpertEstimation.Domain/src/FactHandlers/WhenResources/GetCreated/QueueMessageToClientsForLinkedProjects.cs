/*
 * Turns each ResourcesCreated fact into resource DTOs and gathers them in a per-instance
 * dictionary keyed by resource id. It then queues one ResourcesUpdatedMessage on the unit of work
 * for every project that links to the fact's project. Messages are queued only on the first fact
 * this instance handles. Later facts only add or replace entries in the same dictionary instance
 * that was already handed to those messages.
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

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenResources.GetCreated
{
    public class QueueMessageToClientsForLinkedProjects : EventHandlerBase, IHandle<ResourcesCreated>
    {
        private readonly IProjectScheduleQueryDomainService _projectScheduleQueryDomainService;
        private readonly IResourceDtoDomainService _resourceDtoDomainService;
        /// <summary>
        /// Set once the first fact's messages are queued and never cleared, so the linked-project
        /// lookup runs only for the first fact's project.
        /// </summary>
        private bool _messageQueued;
        /// <summary>
        /// Keyed by resource id, so a resource reported twice keeps only its latest DTO.
        /// </summary>
        private readonly Dictionary<Guid, ResourceDto> _createdResources = new Dictionary<Guid, ResourceDto>();

        public QueueMessageToClientsForLinkedProjects(IUnitOfWork unitOfWork, IProjectScheduleQueryDomainService projectScheduleQueryDomainService, IResourceDtoDomainService resourceDtoDomainService) : base(unitOfWork)
        {
            _projectScheduleQueryDomainService = projectScheduleQueryDomainService;
            _resourceDtoDomainService = resourceDtoDomainService;
        }

        public void Handle(ResourcesCreated fact)
        {
            PrepareMessage(fact.ProjectId, fact.Resources);
        }

        private void PrepareMessage(Guid projectId, IEnumerable<IResource> resources)
        {
            foreach (var resourceDto in _resourceDtoDomainService.ToDtosWithResults(resources, projectId))
            {
                // For example, if two facts both carry resource A, this branch overwrites the
                // first DTO with the second and the entry count stays at one.
                if (_createdResources.ContainsKey(resourceDto.Id))
                {
                    _createdResources[resourceDto.Id] = resourceDto;
                }
                else
                {
                    _createdResources.Add(resourceDto.Id, resourceDto);
                }
            }

            // DTOs from later facts are still recorded above, but no further messages are queued.
            if (_messageQueued)
            {
                return;
            }

            var projectsThatLinkToAProject = _projectScheduleQueryDomainService.GetProjectsThatLinkToAProject(projectId);

            foreach (var projectThatLinksToAProject in projectsThatLinkToAProject)
            {
                // The created resources go in the first dictionary slot; the other two slots get
                // fresh empty dictionaries.
                UnitOfWork.QueueMessage(new ResourcesUpdatedMessage(projectThatLinksToAProject, _createdResources, new Dictionary<Guid, ResourceDto>(), new Dictionary<Guid, ResourceDto>()));
            }

            _messageQueued = true;
        }
    }
}
