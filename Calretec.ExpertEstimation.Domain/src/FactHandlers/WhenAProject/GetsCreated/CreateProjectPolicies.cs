/*
 * Adds a ProjectPolicies aggregate for each newly created project through the policies repository.
 * It uses the unit of work that was passed to the constructor and is kept by EventHandlerBase.
 */
using System;
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Entities.ProjectPoliciesAggregate;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsCreated
{
    [AggregateCreator(typeof(ProjectPolicies))]
    public class CreateProjectPolicies : EventHandlerBase, ICreateAnAggregate, IHandle<ProjectCreated>
    {
        private readonly IProjectPoliciesRepository _projectPoliciesRepository;

        public CreateProjectPolicies(IUnitOfWork unitOfWork, IProjectPoliciesRepository projectPoliciesRepository) : base(unitOfWork)
        {
            _projectPoliciesRepository = projectPoliciesRepository;
        }

        public void Handle(ProjectCreated fact)
        {
            Create(fact.Project.Id);
        }

        /// <summary>
        /// Create needs only the id, so it can also be called directly through ICreateAnAggregate.
        /// This method itself does no existence check before adding.
        /// </summary>
        public void Create(Guid projectId)
        {
            _projectPoliciesRepository.Add(new ProjectPolicies(projectId), UnitOfWork);
        }
    }
}
