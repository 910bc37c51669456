/*
 * Registers a new OverheadCostEstimateAggregate for a project being created with the overhead cost
 * estimate repository, enlisted in the unit of work handed to the base class. Handle unwraps the
 * fact's ProjectId and delegates to the public Create, which callers with only an id can use
 * directly.
 */
using System;
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.IsBeingCreated
{
    [AggregateCreator(typeof(OverheadCostEstimateAggregate))]
    public class CreateTheOverheadCostEstimateAggregate : EventHandlerBase,
        ICreateAnAggregate,
        IHandle<ProjectBeingCreated>
    {
        private readonly IOverheadCostEstimateAggregateRepository _costEstimateAggregateRepository;

        public CreateTheOverheadCostEstimateAggregate(IUnitOfWork unitOfWork,
            IOverheadCostEstimateAggregateRepository costEstimateAggregateRepository) : base(unitOfWork)
        {
            _costEstimateAggregateRepository = costEstimateAggregateRepository;
        }

        public void Handle(ProjectBeingCreated fact)
        {
            Create(fact.ProjectId);
        }

        public void Create(Guid projectId)
        {
            // No lookup is done first, so each call adds another aggregate for the id.
            _costEstimateAggregateRepository.Add(new OverheadCostEstimateAggregate(projectId), UnitOfWork);
        }
    }
}
