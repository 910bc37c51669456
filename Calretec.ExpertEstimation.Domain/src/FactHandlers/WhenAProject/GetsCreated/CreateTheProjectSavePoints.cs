/*
 * Creates a project's save points aggregate when the project is created. Handle passes the new
 * project's id to Create, which builds ProjectSavePoints and adds it to the save points repository
 * with the unit of work.
 */
using System;
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Entities.SavePointsAggregate;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsCreated
{
    [AggregateCreator(typeof(ProjectSavePoints))]
    public class CreateTheProjectSavePoints : EventHandlerBase, ICreateAnAggregate, IHandle<ProjectCreated>
    {
        private readonly IProjectSavePointsRepository _projectSavePointsRepository;

        public CreateTheProjectSavePoints(IUnitOfWork unitOfWork, IProjectSavePointsRepository projectSavePointsRepository) : base(unitOfWork)
        {
            _projectSavePointsRepository = projectSavePointsRepository;
        }

        public void Handle(ProjectCreated fact)
        {
            // Only the id is forwarded, so Create runs the same way when it is called directly
            // through ICreateAnAggregate.
            Create(fact.Project.Id);
        }

        public void Create(Guid projectId)
        {
            _projectSavePointsRepository.Add(new ProjectSavePoints(projectId), UnitOfWork);
        }
    }
}
