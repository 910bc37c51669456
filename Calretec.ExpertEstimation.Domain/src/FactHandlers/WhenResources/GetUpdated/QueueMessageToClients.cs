/*
 * On each ResourcesUpdated fact, converts the updated resources to DTOs with results and merges
 * them by id into a dictionary kept for the handler instance's lifetime. On the first call only,
 * it looks up the projects that link to the fact's project and queues one ResourcesUpdatedMessage
 * per linking project, passing that dictionary. Later facts handled by the same instance still
 * update the dictionary but queue nothing.
 */
using System;
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.Resource;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.WebServices.Resource;
using Calretec.ExpertEstimation.Domain.Services.Query;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenResources.GetUpdated
{
    public class QueueMessageToClients : EventHandlerBase
    {
        private readonly IResourceDtoDomainService _resourceDtoDomainService;
        private readonly IDictionary<Guid, ResourceDto> _updatedResources = new Dictionary<Guid, ResourceDto>();

        public QueueMessageToClients(
            IUnitOfWork unitOfWork,
            IResourceDtoDomainService resourceDtoDomainService ) : base( unitOfWork )
        {
            _resourceDtoDomainService = resourceDtoDomainService;
        }
    }

    public class QueueMessageToClientsForLinkedProjects : EventHandlerBase, IHandle<ResourcesUpdated>
    {
        private readonly IProjectScheduleQueryDomainService _projectScheduleQueryDomainService;
        private readonly IResourceDtoDomainService _resourceDtoDomainService;
        /// <summary>
        /// Accumulates DTOs by resource id across every fact this instance handles. A later DTO for
        /// the same id replaces the earlier one.
        /// </summary>
        private readonly Dictionary<Guid, ResourceDto> _updatedResources = new Dictionary<Guid, ResourceDto>();
        /// <summary>
        /// Set after the first pass, so the linked-project lookup and the queueing happen at most
        /// once per instance, however many facts arrive.
        /// </summary>
        private bool _messageQueued;

        public QueueMessageToClientsForLinkedProjects(
            IUnitOfWork unitOfWork,
            IProjectScheduleQueryDomainService projectScheduleQueryDomainService,
            IResourceDtoDomainService resourceDtoDomainService ) : base( unitOfWork )
        {
            _projectScheduleQueryDomainService = projectScheduleQueryDomainService;
            _resourceDtoDomainService = resourceDtoDomainService;
        }

        public void Handle(ResourcesUpdated fact)
        {
            var updatedResources = _resourceDtoDomainService.ToDtosWithResults(
                fact.UpdatedResources.Select(i => i.UpdatedResource).ToArray(),
                fact.ProjectId );
            foreach (var updatedResource in updatedResources)
            {
                // An existing id is overwritten so the latest DTO wins, and a new id is added.
                // Example: facts carrying A, then A and B, leave two entries, with A taken from
                // the second fact.
                if (_updatedResources.ContainsKey(updatedResource.Id))
                {
                    _updatedResources[updatedResource.Id] = updatedResource;
                    continue;
                }

                _updatedResources.Add(updatedResource.Id, updatedResource);
            }

            // The merge above still runs on later facts. Only the lookup and queueing are skipped.
            if (_messageQueued == true)
                return;

            // find all projects that link to this projects and queue the message for those projects
            var linkedProjectIds = _projectScheduleQueryDomainService.GetProjectsThatLinkToAProject(fact.ProjectId);
            foreach (var projectId in linkedProjectIds)
            {
                // Only the middle dictionary is filled, and the other two are passed empty. The
                // messages target the linking projects, not fact.ProjectId itself.
                UnitOfWork.QueueMessage(new ResourcesUpdatedMessage(
                    projectId,
                    new Dictionary<Guid, ResourceDto>(),
                    _updatedResources,
                    new Dictionary<Guid, ResourceDto>()));
            }

            _messageQueued = true;
        }
    }
}
