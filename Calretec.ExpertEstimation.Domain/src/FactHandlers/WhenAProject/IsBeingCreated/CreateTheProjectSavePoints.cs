/*
 * Creates a ProjectSavePoints aggregate for each project being created: Handle reads ProjectId
 * from the ProjectBeingCreated fact, and Create builds the aggregate and adds it through the save
 * points repository.
 */
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Entities.SavePointsAggregate;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using System;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.IsBeingCreated
{

    /// <summary>
    /// Ties this creator to ProjectSavePoints, the type imported from the SavePointsAggregate
    /// namespace.
    /// </summary>
    [AggregateCreator(typeof(ProjectSavePoints))]
    public class CreateTheProjectSavePoints : EventHandlerBase, ICreateAnAggregate, IHandle<ProjectBeingCreated>
    {
        private readonly IProjectSavePointsRepository _projectSavePointsRepository;

        public CreateTheProjectSavePoints(
            IUnitOfWork unitOfWork,
            IProjectSavePointsRepository projectSavePointsRepository
        ) : base(unitOfWork)
        {
            _projectSavePointsRepository = projectSavePointsRepository;
        }

        public void Handle(ProjectBeingCreated fact)
        {
            Create(fact.ProjectId);
        }

        public void Create(Guid projectId)
        {
            // The aggregate is added under the inherited UnitOfWork, which is the one handed to
            // the constructor.
            _projectSavePointsRepository.Add(new ProjectSavePoints(projectId), UnitOfWork);
        }
    }
}
