/*
 * Forwards changed resource results to the projects that link to the calculated project, as
 * ResourceResultsCalculatedMessage objects. Each fact's results are turned into resource DTOs and
 * merged by id into a dictionary kept on the instance. The first unsuppressed fact queues one
 * message per linking project. Any later fact handled by the same instance queues nothing new and
 * instead overwrites the results of those messages with the whole merged set.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using JetBrains.Annotations;

using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.Resource;
using Calretec.ExpertEstimation.WebServices.Resource;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenResources.GetCalculated
{
    [UsedImplicitly]
    public class QueueMessageToClientsForLinkedProjects : EventHandlerBase, IHandle<ResourceResultsCalculated>
    {
        private readonly IProjectScheduleQueryDomainService _projectScheduleQueryDomainService;
        private readonly IResourceDtoDomainService _resourceDtoDomainService;
        /// <summary>
        /// Set after the first unsuppressed fact, even when no project links to this one, so the
        /// lookup of linking projects runs at most once per instance.
        /// </summary>
        private bool _messageQueued;
        /// <summary>
        /// Keyed by DTO id, so a resource recalculated twice keeps only its newest DTO.
        /// </summary>
        private readonly IDictionary<Guid, ResourceDto> _updatedResources = new Dictionary<Guid, ResourceDto>();
        private readonly List<ResourceResultsCalculatedMessage> _queuedMessages = new List<ResourceResultsCalculatedMessage>();

        public QueueMessageToClientsForLinkedProjects(
            IUnitOfWork unitOfWork,
            IProjectScheduleQueryDomainService projectScheduleQueryDomainService,
            IResourceDtoDomainService resourceDtoDomainService
            )
            : base(unitOfWork)
        {
            _projectScheduleQueryDomainService = projectScheduleQueryDomainService;
            _resourceDtoDomainService = resourceDtoDomainService;
        }

        public void Handle(ResourceResultsCalculated fact)
        {
            if (fact.SuppressMessages)
            {
                return;
            }

            // The context is fetched once per fact and shared by every ToDto call below.
            var context = _resourceDtoDomainService.GetContext(fact.ProjectId);

            var resourceDtosToUpdate = fact.ResultsThatChangedById.Values
                .Select(result => _resourceDtoDomainService.ToDto(
                        fact.ProjectId,
                        fact.ResourcesForTheResultsThatChangedById[result.Id],
                        result,
                        context,
                        new decimal?(0),
                        false
                        )
                )
                .ToArray();

            foreach (var resourceDto in resourceDtosToUpdate)
            {
                if (_updatedResources.ContainsKey(resourceDto.Id))
                {
                    _updatedResources[resourceDto.Id] = resourceDto;
                }
                else
                {
                    _updatedResources.Add(resourceDto.Id, resourceDto);
                }
            }

            // Later calculations refresh the results of the messages already queued with the
            // accumulated DTOs; no further messages are queued for linking projects.
            if (_messageQueued)
            {
                // Example: the first fact changes A and B and queues messages for P1 and P2; a
                // second fact changes B and C, so both messages now carry A, the newer B and C.
                _queuedMessages.ForEach(m => m.ResourceResults = _updatedResources.Values.Select(i => i.ResourceResult).ToList());
                return;
            }

            var projectsThatLinkToThisOne = _projectScheduleQueryDomainService.GetProjectsThatLinkToAProject(
                fact.ProjectId
            );

            foreach (var projectId in projectsThatLinkToThisOne)
            {
                // The results are copied at queue time; later calculations refresh them above.
                var message = new ResourceResultsCalculatedMessage(
                    projectId,
                    _updatedResources.Values.Select(i => i.ResourceResult).ToArray()
                    );

                UnitOfWork.QueueMessage(message);
                _queuedMessages.Add(message);
            }

            _messageQueued = true;
        }
    }
}
