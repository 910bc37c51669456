/*
 * On a ProjectBeingCreated fact, adds a DirectCostEstimateCalculationResultsAggregate for the
 * project to the calculation-results repository within the handler's unit of work. The fact only
 * supplies the project id; Handle forwards it to the public Create, so the aggregate can be
 * created the same way from an id alone.
 */
using System;
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Entities.CalculationResultAggregates;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories.CalculationResults;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.IsBeingCreated
{
    [AggregateCreator(typeof(DirectCostEstimateCalculationResultsAggregate))]
    public class CreateTheDirectCostEstimateCalculationResultsAggregate : EventHandlerBase,
        ICreateAnAggregate,
        IHandle<ProjectBeingCreated>
    {
        private readonly IDirectCostEstimateCalculationResultsAggregateRepository
            _costEstimateCalculationResultsAggregateRepository;

        /// <summary>
        /// The unit of work goes to the base class, which exposes it as the UnitOfWork that Create
        /// passes to Add.
        /// </summary>
        public CreateTheDirectCostEstimateCalculationResultsAggregate(IUnitOfWork unitOfWork,
            IDirectCostEstimateCalculationResultsAggregateRepository costEstimateCalculationResultsAggregateRepository) :
            base(unitOfWork)
        {
            _costEstimateCalculationResultsAggregateRepository = costEstimateCalculationResultsAggregateRepository;
        }

        public void Handle(ProjectBeingCreated fact)
        {
            Create(fact.ProjectId);
        }

        public void Create(Guid projectId)
        {
            _costEstimateCalculationResultsAggregateRepository.Add(
                new DirectCostEstimateCalculationResultsAggregate(projectId), UnitOfWork);
        }
    }
}
