/*
 * Handles ProjectBeingCreated by adding a new Matrices aggregate for the project id to the
 * matrices repository within the handler's unit of work; Handle only forwards the id to the public
 * Create.
 */
using System;
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.IsBeingCreated
{
    [AggregateCreator(typeof(Matrices))]
    public class CreateTheMatrices : EventHandlerBase,
        ICreateAnAggregate,
        IHandle<ProjectBeingCreated>
    {
        private readonly IMatricesRepository _matricesRepository;

        public CreateTheMatrices(IUnitOfWork unitOfWork, IMatricesRepository matricesRepository) : base(unitOfWork)
        {
            _matricesRepository = matricesRepository;
        }

        public void Handle(ProjectBeingCreated fact)
        {
            Create(fact.ProjectId);
        }

        public void Create(Guid projectId)
        {
            // Create adds unconditionally, so calling it twice for one id adds two Matrices.
            _matricesRepository.Add(new Matrices(projectId), UnitOfWork);
        }
    }
}
