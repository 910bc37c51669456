/*
 * Re-validates every resource in a project's resource schedule against the project's policy
 * definitions and stores the outcome. ValidateResources reads the policy ids and the schedule,
 * builds one validator from the injected factory, and keeps a result only for resources that
 * produced validation output. Those results replace the whole contents of the write-side results
 * aggregate. They are then turned into one project message per validation message and announced
 * through a completion fact. Replacing the project's Policies-sourced messages is deferred to a
 * unit-of-work callback rather than done inline.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.ResourcePolicyValidationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Policies;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using Calretec.ExpertEstimation.ProjectMessageTypes.ResourcePolicy;

namespace Calretec.ExpertEstimation.Domain.Services.PolicyValidation;

public class ResourcePolicyValidationDomainService : DomainServiceThatWritesAggregates, IResourcePolicyValidationDomainService
{
    private readonly IProjectMessageManagementDomainService _projectMessageManagementDomainService;
    private readonly IResourceSchedulePolicyValidationResultsRepository _resourceSchedulePolicyValidationResultsRepository;
    private readonly IResourceScheduleRepository _resourceScheduleRepository;
    private readonly IProjectPoliciesRepository _projectPoliciesRepository;
    /// <summary>
    /// Builds a validator for a given set of policy definition ids. It is called once per
    /// ValidateResources run, with the project's ids.
    /// </summary>
    private readonly Func<IEnumerable<Guid>, IResourcePolicyValidator> _resourcePolicyValidatorFactory;
    
    public ResourcePolicyValidationDomainService(
        IUnitOfWork unitOfWork,
        IProjectMessageManagementDomainService projectMessageManagementDomainService,
        IResourceSchedulePolicyValidationResultsRepository resourceSchedulePolicyValidationResultsRepository,
        IResourceScheduleRepository resourceScheduleRepository,
        IProjectPoliciesRepository projectPoliciesRepository,
        Func<IEnumerable<Guid>, IResourcePolicyValidator> resourcePolicyValidatorFactory
        ) : base(unitOfWork)
    {
        _projectMessageManagementDomainService = projectMessageManagementDomainService;
        _resourceSchedulePolicyValidationResultsRepository = resourceSchedulePolicyValidationResultsRepository;
        _resourceScheduleRepository = resourceScheduleRepository;
        _projectPoliciesRepository = projectPoliciesRepository;
        _resourcePolicyValidatorFactory = resourcePolicyValidatorFactory;
    }

    public void ValidateResources(Guid projectId)
    {
        var projectPolicyIds = _projectPoliciesRepository.GetForRead(projectId).Policies.Select(p => p.PolicyDefinitionId).ToArray();
        var resourceSchedule = _resourceScheduleRepository.GetForRead(projectId);
        var resources = resourceSchedule.ItemsById.Values;
        
        // Fetched for write through the unit of work, so the changes made to it below belong to
        // that unit's save.
        var policyValidationResult = _resourceSchedulePolicyValidationResultsRepository.GetForWrite(projectId, UnitOfWork);

        var validationResults = GeneratePolicyValidationResults(projectPolicyIds, resources);
        
        //Update policy validation repository
        policyValidationResult.ResourceValidationResults.Clear();
        // Clearing first matters because a resource that now passes validation gets no result at
        // all, so its old entry must be dropped rather than left in place.
        policyValidationResult.ResourceValidationResults.AddRange(validationResults);

        var projectMessages = CreateProjectMessagesFromResults(validationResults);
        // The replacement of Policies-sourced messages runs only when the unit of work invokes
        // this callback. The message array is built now and captured.
        UnitOfWork.AddProjectMessageUpdateCallback(() =>
        {
            _projectMessageManagementDomainService.ReplaceMessagesForProjectSource(projectId, ProjectMessageSource.Policies, projectMessages.ToArray());
        });

        //Final fact raising at the end of method
        DomainFacts.Raise(new Facts.Resources.ResourcePolicyValidationCompleted(projectId, policyValidationResult.ResourceValidationResults.ToArray()));
    }

    /// <summary>
    /// Flattens the results into one ResourcePolicyResourceDoesNotAdhereProjectMessage per
    /// validation message, each tagged with its resource's name and id. A result holding three
    /// messages yields three project messages.
    /// </summary>
    private IEnumerable<ProjectMessage> CreateProjectMessagesFromResults(IEnumerable<IResourcePolicyValidationResult> results)
    {
        var messages = new List<ProjectMessage>(); 
        
        foreach (var result in results)
        {
            foreach (var policyValidationResultMessage in result.PolicyValidationMessages)
            {
                messages.Add(new ResourcePolicyResourceDoesNotAdhereProjectMessage(result.Name, policyValidationResultMessage, result.Id));
            }
        }

        return messages.ToArray();
    }

    private IResourcePolicyValidationResult[] GeneratePolicyValidationResults(Guid[] projectPolicyIds, IEnumerable<IUpdatableResource> resources)
    {
        var resourcePolicyValidator = _resourcePolicyValidatorFactory(projectPolicyIds);

        var policyValidationResults = new List<IResourcePolicyValidationResult>();

        foreach (var resource in resources)
        {
            var validationResults = resourcePolicyValidator.ValidatePolicies(resource);

            // A resource with no validation entries produces no result. Any() counts entries, not
            // messages, so entries whose Value collections are all empty still create a result
            // that carries no messages and later yields no project message.
            if (validationResults.Any())
            {
                var policyValidationResult =
                    new ResourcePolicyValidationResult(resource.Id, resource.Name, resource.Unit,
                        resource.ResourceType, resource.FolderId);

                // Each entry's Value is a collection of messages, and SelectMany merges them.
                // Entries holding 2 and 1 messages give this resource 3 messages.
                policyValidationResult.AddValidationMessages(validationResults.SelectMany(p => p.Value).ToArray());
                policyValidationResults.Add(policyValidationResult);
            }
        }

        return policyValidationResults.ToArray();
    }
}
