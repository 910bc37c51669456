/*
 * Creates a project's resource schedule policy validation results aggregate once the project is
 * created. Handle passes the new project's id to Create, which builds the aggregate and adds it
 * through its repository together with the unit of work.
 */
using System;
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Entities.ResourcePolicyValidationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsCreated
{
    /// <summary>
    /// The type here is ResourceSchedulePolicyValidationResults, imported from the resource policy
    /// validation results namespace.
    /// </summary>
    [AggregateCreator(typeof(ResourceSchedulePolicyValidationResults))]
    public class CreateTheResourceSchedulePolicyValidationResults : EventHandlerBase, ICreateAnAggregate, IHandle<ProjectCreated>
    {
        private readonly IResourceSchedulePolicyValidationResultsRepository _resourceSchedulePolicyValidationResultsRepository;

        public CreateTheResourceSchedulePolicyValidationResults(IUnitOfWork unitOfWork, IResourceSchedulePolicyValidationResultsRepository resourceSchedulePolicyValidationResultsRepository) : base(unitOfWork)
        {
            _resourceSchedulePolicyValidationResultsRepository = resourceSchedulePolicyValidationResultsRepository;
        }

        public void Handle(ProjectCreated fact)
        {
            Create(fact.Project.Id);
        }

        public void Create(Guid projectId)
        {
            // The handler passes only the project id, so it supplies no validation results of its
            // own.
            _resourceSchedulePolicyValidationResultsRepository.Add(new ResourceSchedulePolicyValidationResults(projectId), UnitOfWork);
        }
    }
}
