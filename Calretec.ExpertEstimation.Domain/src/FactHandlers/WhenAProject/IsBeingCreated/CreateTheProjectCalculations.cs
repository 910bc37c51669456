/*
 * Creates the ProjectCalculations aggregate for a project that is being created; Create holds the
 * logic, and Handle, declared after it, only takes ProjectId from the ProjectBeingCreated fact and
 * calls it.
 */
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Entities.CalculationAggregate;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using System;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.IsBeingCreated
{
    [AggregateCreator(typeof(ProjectCalculations))]
    public class CreateTheProjectCalculations : EventHandlerBase, ICreateAnAggregate, IHandle<ProjectBeingCreated>
    {
        private readonly IProjectCalculationsRepository _projectCalculationsRepository;

        public CreateTheProjectCalculations(
            IUnitOfWork unitOfWork,
            IProjectCalculationsRepository projectCalculationsRepository
        ) : base(unitOfWork)
        {
            _projectCalculationsRepository = projectCalculationsRepository;
        }

        /// <summary>
        /// Builds ProjectCalculations from nothing but the project id and adds it with the
        /// inherited UnitOfWork; it does not look up an existing aggregate first.
        /// </summary>
        public void Create(Guid projectId)
        {
            _projectCalculationsRepository.Add(new ProjectCalculations(projectId), UnitOfWork);
        }

        public void Handle(ProjectBeingCreated fact)
        {
            Create(fact.ProjectId);
        }
    }
}
