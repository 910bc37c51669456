/*
 * Creates the ProjectResult aggregate when a project is being created, routing the
 * ProjectBeingCreated fact's ProjectId through Create into the project result repository.
 */
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Entities.ProjectResultsAggregate;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using System;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.IsBeingCreated
{
    [AggregateCreator(typeof(ProjectResult))]
    public class CreateTheProjectResult : EventHandlerBase, ICreateAnAggregate, IHandle<ProjectBeingCreated>
    {
        private readonly IProjectResultRepository _projectResultRepository;

        public CreateTheProjectResult(
            IUnitOfWork unitOfWork,
            IProjectResultRepository projectResultRepository
        ) : base(unitOfWork)
        {
            _projectResultRepository = projectResultRepository;
        }

        /// <summary>
        /// Delegates to Create; no other member of the fact is read.
        /// </summary>
        public void Handle(ProjectBeingCreated fact)
        {
            Create(fact.ProjectId);
        }

        public void Create(Guid projectId)
        {
            // Each call constructs a fresh ProjectResult, and this method does not check for an
            // existing one with the same project id.
            _projectResultRepository.Add(new ProjectResult(projectId), UnitOfWork);
        }
    }
}
