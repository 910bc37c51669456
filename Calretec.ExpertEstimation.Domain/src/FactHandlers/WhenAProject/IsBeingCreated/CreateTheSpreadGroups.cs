/*
 * Creates the SpreadGroups aggregate for each project being created, sending the
 * ProjectBeingCreated fact's ProjectId from Handle to Create and on to the spread groups
 * repository.
 */
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Entities.SpreadGroupsAggregate;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using System;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.IsBeingCreated
{
    [AggregateCreator(typeof(SpreadGroups))]
    public class CreateTheSpreadGroups : EventHandlerBase, ICreateAnAggregate, IHandle<ProjectBeingCreated>
    {
        private readonly ISpreadGroupsRepository _spreadGroupsRepository;

        public CreateTheSpreadGroups(
            IUnitOfWork unitOfWork,
            ISpreadGroupsRepository spreadGroupsRepository
        ) : base(unitOfWork)
        {
            _spreadGroupsRepository = spreadGroupsRepository;
        }

        public void Handle(ProjectBeingCreated fact)
        {
            Create(fact.ProjectId);
        }

        public void Create(Guid projectId)
        {
            // Each call adds a new SpreadGroups, built from just the project id, with the
            // inherited UnitOfWork.
            _spreadGroupsRepository.Add(new SpreadGroups(projectId), UnitOfWork);
        }
    }

}
