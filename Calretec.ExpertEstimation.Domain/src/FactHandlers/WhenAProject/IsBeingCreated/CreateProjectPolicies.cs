/*
 * Sets up the project policies aggregate while a project is being created. Handle takes
 * ProjectBeingCreated and passes its ProjectId to Create. Create builds a ProjectPolicies for that
 * project and adds it through the repository with the unit of work from the base class.
 */
using Calretec.ExpertEstimation.Domain.Attributes;
using System;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Entities.ProjectPoliciesAggregate;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.IsBeingCreated
{
    /// <summary>
    /// The attribute names ProjectPolicies, the type that Create builds.
    /// </summary>
    [AggregateCreator(typeof(ProjectPolicies))]
    public class CreateProjectPolicies : EventHandlerBase,
        ICreateAnAggregate,
        IHandle<ProjectBeingCreated>
    {
        private readonly IProjectPoliciesRepository _projectPoliciesRepository;
        public CreateProjectPolicies(IUnitOfWork unitOfWork, IProjectPoliciesRepository projectPoliciesRepository) :
            base(unitOfWork)
        {
            _projectPoliciesRepository = projectPoliciesRepository;
        }

        public void Handle(ProjectBeingCreated fact)
        {
            Create(fact.ProjectId);
        }

        /// <summary>
        /// Every call passes a new ProjectPolicies to Add, and no check is made for policies
        /// already held for the id.
        /// </summary>
        public void Create(Guid projectId)
        {
            _projectPoliciesRepository.Add(new ProjectPolicies(projectId), UnitOfWork);
        }
    }
}
