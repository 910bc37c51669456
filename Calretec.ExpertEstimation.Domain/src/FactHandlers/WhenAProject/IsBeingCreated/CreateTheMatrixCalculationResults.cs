/*
 * When a project is being created, adds a MatricesCalculationResults aggregate for its id to the
 * matching results repository inside the handler's unit of work. Handle takes ProjectId from the
 * fact and calls the public Create, which also serves callers that hold only an id.
 */
using System;
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Entities.MatricesCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.IsBeingCreated
{
    [AggregateCreator(typeof(MatricesCalculationResults))]
    public class CreateTheMatrixCalculationResults : EventHandlerBase,
        ICreateAnAggregate,
        IHandle<ProjectBeingCreated>
    {
        private readonly IMatricesCalculationResultsRepository _matricesCalculationResultsRepository;

        public CreateTheMatrixCalculationResults(IUnitOfWork unitOfWork,
            IMatricesCalculationResultsRepository matricesCalculationResultsRepository) : base(unitOfWork)
        {
            _matricesCalculationResultsRepository = matricesCalculationResultsRepository;
        }

        public void Handle(ProjectBeingCreated fact)
        {
            Create(fact.ProjectId);
        }

        public void Create(Guid projectId)
        {
            // No lookup precedes the Add, so each call adds a further results aggregate for the
            // id.
            _matricesCalculationResultsRepository.Add(new MatricesCalculationResults(projectId), UnitOfWork);
        }
    }
}
