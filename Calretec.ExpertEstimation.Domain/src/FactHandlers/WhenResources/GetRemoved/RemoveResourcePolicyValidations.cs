/*
 * Handles ResourcesRemoved in two steps. First it immediately deletes the removed resources'
 * entries from the project's resource schedule policy validation results, fetched for write with
 * the unit of work. Then it registers a unit-of-work callback that later removes Policies-source
 * project messages whose EntityId is one of those resources.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.ProjectMessageTypes;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenResources.GetRemoved
{
    public class RemoveResourcePolicyValidations : EventHandlerBase, IHandle<ResourcesRemoved>
    {
        private readonly IProjectMessageManagementDomainService _projectMessageManagementDomainService;
        private readonly IResourceSchedulePolicyValidationResultsRepository _resourceSchedulePolicyValidationResultsRepository;

        public RemoveResourcePolicyValidations(
            IUnitOfWork unitOfWork,
            IProjectMessageManagementDomainService projectMessageManagementDomainService,
            IResourceSchedulePolicyValidationResultsRepository resourceSchedulePolicyValidationResultsRepository)
            : base(unitOfWork)
        {
            _projectMessageManagementDomainService = projectMessageManagementDomainService;
            _resourceSchedulePolicyValidationResultsRepository = resourceSchedulePolicyValidationResultsRepository;
        }

        public void Handle(ResourcesRemoved fact)
        {
            // Materialized once, so both the immediate removal and the later callback test against
            // the same fixed id array.
            var removedResourceIds = fact.Resources.Select(r => r.Id).ToArray();

            var policyValidationResult = _resourceSchedulePolicyValidationResultsRepository.GetForWrite(fact.ProjectId, UnitOfWork);

            // Runs during Handle itself, unlike the message cleanup, which waits for the unit of
            // work to invoke its callbacks.
            policyValidationResult.ResourceValidationResults.RemoveAll(r => removedResourceIds.Contains(r.Id));

            UnitOfWork.AddProjectMessageUpdateCallback(() =>
            {
                // The predicate matches a message only if both hold: its source is Policies and
                // its EntityId is a removed resource id.
                _projectMessageManagementDomainService.RemoveSimilarMessages(
                    fact.ProjectId,
                    p => p.Source == ProjectMessageSource.Policies && removedResourceIds.Contains(p.EntityId));
            });
        }
    }
}
