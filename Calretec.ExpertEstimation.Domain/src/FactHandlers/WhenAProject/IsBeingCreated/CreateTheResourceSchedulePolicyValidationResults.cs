/*
 * Creates the ResourceSchedulePolicyValidationResults aggregate for a project that is being
 * created. Handle receives the ProjectBeingCreated fact and calls Create with its ProjectId, and
 * Create builds the aggregate and adds it through the policy validation results repository.
 */
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Entities.ResourcePolicyValidationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using System;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.IsBeingCreated
{
    /// <summary>
    /// The aggregate type comes from the ResourcePolicyValidationResultsAggregate namespace, whose
    /// name differs from the type name used here.
    /// </summary>
    [AggregateCreator(typeof(ResourceSchedulePolicyValidationResults))]
    public class CreateTheResourceSchedulePolicyValidationResults : EventHandlerBase, ICreateAnAggregate, IHandle<ProjectBeingCreated>
    {
        private readonly IResourceSchedulePolicyValidationResultsRepository _resourceSchedulePolicyValidationResultsRepository;

        public CreateTheResourceSchedulePolicyValidationResults(
            IUnitOfWork unitOfWork,
            IResourceSchedulePolicyValidationResultsRepository resourceSchedulePolicyValidationResultsRepository
        ) : base(unitOfWork)
        {
            _resourceSchedulePolicyValidationResultsRepository = resourceSchedulePolicyValidationResultsRepository;
        }

        public void Handle(ProjectBeingCreated fact)
        {
            Create(fact.ProjectId);
        }

        public void Create(
            Guid projectId)
        {
            // Adds with the UnitOfWork from EventHandlerBase; nothing is looked up first.
            _resourceSchedulePolicyValidationResultsRepository.Add(new ResourceSchedulePolicyValidationResults(projectId), UnitOfWork);
        }
    }
}
