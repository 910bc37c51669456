/*
 * On a ProjectBeingCreated fact, adds an OverheadCostEstimateCalculationResultsAggregate for the
 * project to the calculation-results repository within the handler's unit of work. Only the
 * project id is taken from the fact; Handle passes it to the public Create, so the aggregate can
 * also be created from an id alone.
 */
using System;
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Entities.CalculationResultAggregates;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories.CalculationResults;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.IsBeingCreated
{
    [AggregateCreator(typeof(OverheadCostEstimateCalculationResultsAggregate))]
    public class CreateTheOverheadCostEstimateCalculationResultsAggregate : EventHandlerBase,
        ICreateAnAggregate,
        IHandle<ProjectBeingCreated>
    {
        private readonly IOverheadCostEstimateCalculationResultsAggregateRepository
            _costEstimateCalculationResultsAggregateRepository;

        /// <summary>
        /// The unit of work goes to the base class, which exposes it as the UnitOfWork that Create
        /// passes to Add along with the new aggregate.
        /// </summary>
        public CreateTheOverheadCostEstimateCalculationResultsAggregate(IUnitOfWork unitOfWork,
            IOverheadCostEstimateCalculationResultsAggregateRepository costEstimateCalculationResultsAggregateRepository
        ) : base(unitOfWork)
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
                new OverheadCostEstimateCalculationResultsAggregate(projectId), UnitOfWork);
        }
    }
}
