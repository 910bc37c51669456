/*
 * Collects the resources created, updated and removed in a project into three id-keyed DTO
 * dictionaries. On the first of these facts handled by the instance, it queues a single
 * ResourcesUpdatedMessage built from them. Created resources are checked against the project's
 * policies when it has any, and the flattened validation messages are stored on their DTOs.
 * Removed group resources also have their cost estimate tags counted into a running tally, which
 * is sent once in a CostEstimateLineTagsRemovedMessage. Later facts only update the dictionaries,
 * the tally and, when they carry one, the lock scope of the message already queued.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using JetBrains.Annotations;

using Calretec.ExpertEstimation.Domain.Entities.ProjectPoliciesAggregate;
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Metadata;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Policies;
using Calretec.ExpertEstimation.WebServices.Messages.CostEstimate;
using Calretec.ExpertEstimation.WebServices.Messages.Resource;
using Calretec.ExpertEstimation.WebServices.Resource;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenResources.GetCreated
{
    [UsedImplicitly]
    public class ValidateAndQueueMessageToClients : EventHandlerBase,
        IHandle<ResourcesCreated>,
        IHandle<ResourcesRemoved>,
        IHandle<ResourcesUpdated>
    {
        /// <summary>
        /// The three resource dictionaries are keyed by resource id; a second fact for the same id
        /// replaces the earlier DTO rather than adding an entry.
        /// </summary>
        private readonly Dictionary<Guid, ResourceDto> _createdResources = new Dictionary<Guid, ResourceDto>();
        private readonly Dictionary<Guid, ResourceDto> _removedResources = new Dictionary<Guid, ResourceDto>();
        private readonly Dictionary<Guid, ResourceDto> _updatedResources = new Dictionary<Guid, ResourceDto>();
        /// <summary>
        /// Maps each tag name to its summed count over every removed group resource seen by this
        /// instance.
        /// </summary>
        private readonly Dictionary<string, int> _removedTagsDictionary = new Dictionary<string, int>();
        private readonly IResourceDtoDomainService _resourceDtoDomainService;
        private readonly IProjectPoliciesRepository _projectPoliciesRepository;
        private readonly Func<IEnumerable<Guid>, IResourcePolicyValidator> _resourcePolicyValidatorFactory;
        private readonly ITagsExtractorDomainService _tagsExtractorDomainService;
        private bool _messageQueued;
        private bool _messageQueuedTagsRemoved;
        /// <summary>
        /// Kept so later facts can change the lock scope of the message already queued.
        /// </summary>
        private ResourcesUpdatedMessage _message;

        public ValidateAndQueueMessageToClients(
            IUnitOfWork unitOfWork,
            IResourceDtoDomainService resourceDtoDomainService,
            IProjectPoliciesRepository projectPoliciesRepository,
            Func<IEnumerable<Guid>, IResourcePolicyValidator> resourcePolicyValidatorFactory,
            ITagsExtractorDomainService tagsExtractorDomainService
            )
            : base(unitOfWork)
        {
            _resourceDtoDomainService = resourceDtoDomainService;
            _projectPoliciesRepository = projectPoliciesRepository;
            _resourcePolicyValidatorFactory = resourcePolicyValidatorFactory;
            _tagsExtractorDomainService = tagsExtractorDomainService;
        }

        private void QueueTagsRemovedMessage(Guid projectId, IGroupResource[] groupResources)
        {
            // The message is queued on the first call, before this call's tags are added to the
            // tally it was given.
            if (!_messageQueuedTagsRemoved)
            {
                var message = new CostEstimateLineTagsRemovedMessage(projectId)
                {
                    Tags = _removedTagsDictionary
                };
                UnitOfWork.QueueMessage(message);

                _messageQueuedTagsRemoved = true;
            }

            // Counts add up across calls: a tag counted 2 in one removal and 3 in a later one ends
            // at 5.
            foreach (var tagAndCount in _tagsExtractorDomainService.GetTags(groupResources.Select(gr => gr.CostEstimate)))
            {
                if (!_removedTagsDictionary.ContainsKey(tagAndCount.Key))
                {
                    _removedTagsDictionary.Add(tagAndCount.Key, 0);
                }

                _removedTagsDictionary[tagAndCount.Key] += tagAndCount.Value;
            }
        }

        private void QueueMessage(Guid projectId, Guid? lockScope)
        {
            if (_messageQueued)
            {
                // A null lock scope, as passed for removals, leaves the queued one as it is; a
                // non-null one replaces it, so the last non-null scope wins.
                if (lockScope != null)
                {
                    _message.LockScope = lockScope;
                }

                return;
            }

            // The message receives the instance's three dictionaries and the first fact's lock
            // scope.
            _message = new ResourcesUpdatedMessage(projectId, _createdResources, _updatedResources, _removedResources, lockScope);

            UnitOfWork.QueueMessage(_message);

            _messageQueued = true;
        }

        public void Handle(ResourcesCreated fact)
        {
            var projectId = fact.ProjectId;
            var resourcesArr = fact.Resources.ToArray();

            var projectPolicies = _projectPoliciesRepository.GetForRead(projectId, false);

            // The validator is created even when there are no policies, but validation runs only
            // when IsNullOrEmpty is false for the policies.
            var doValidatePolicies = !projectPolicies.Policies.IsNullOrEmpty();

            var resourcePolicyValidator =
                _resourcePolicyValidatorFactory.Invoke(projectPolicies.Policies.Select(p => p.PolicyDefinitionId));

            foreach (var resource in resourcesArr)
            {
                // Each resource is converted on its own as a one-element array, and First takes
                // the single DTO returned.
                var updatableResource = _resourceDtoDomainService
                    .ToDtosWithResults(new[] { resource }, projectId)
                    .First();

                if (doValidatePolicies)
                {
                    var validationMessages = resourcePolicyValidator.ValidatePolicies(resource);
                    updatableResource.PolicyValidationMessages =
                        validationMessages?.SelectMany(p => p.Value).ToList();
                }

                if (_createdResources.ContainsKey(resource.Id))
                {
                    _createdResources[resource.Id] = updatableResource;
                }
                else
                {
                    _createdResources.Add(resource.Id, updatableResource);
                }
            }

            QueueMessage(projectId, fact.LockScope);
        }

        public void Handle(ResourcesUpdated fact)
        {
            var projectId = fact.ProjectId;
            // Only the new state of each updated resource is converted and stored.
            var resourcesArr = fact.UpdatedResources.Select(ur => ur.UpdatedResource).ToArray();

            var updatableResources = _resourceDtoDomainService
                .ToDtosWithResults(resourcesArr, projectId);

            foreach (var updatableResource in updatableResources)
            {
                if (_updatedResources.ContainsKey(updatableResource.Id))
                {
                    _updatedResources[updatableResource.Id] = updatableResource;
                }
                else
                {
                    _updatedResources.Add(updatableResource.Id, updatableResource);
                }
            }

            QueueMessage(projectId, fact.LockScope);
        }

        public void Handle(ResourcesRemoved fact)
        {
            var projectId = fact.ProjectId;
            var resourcesArr = fact.Resources.ToArray();

            //  Resources may also belong to another group resource so we need to ensure that tags which are no
            //  longer linked to the group resource are recorded for removal
            var groupResources = resourcesArr
                .OfType<IGroupResource>()
                .ToArray();

            // The tags message is queued only when a removal contains at least one group resource.
            if (groupResources.Any())
            {
                QueueTagsRemovedMessage(fact.ProjectId, groupResources);
            }

            var updatableResources = _resourceDtoDomainService
                .ToDtosWithResults(resourcesArr, projectId);

            foreach (var updatableResource in updatableResources)
            {
                if (_removedResources.ContainsKey(updatableResource.Id))
                {
                    _removedResources[updatableResource.Id] = updatableResource;
                }
                else
                {
                    _removedResources.Add(updatableResource.Id, updatableResource);
                }
            }

            // Removals pass no lock scope, so they never change the one set by a create or update.
            QueueMessage(projectId, null);
        }
    }
}
