/*
 * When a project is being created, registers a new DirectCostEstimateAggregate for that project id
 * with its repository, enlisted in the unit of work handed to the base class. Handle unwraps the
 * fact's ProjectId and delegates to Create, which callers holding only an id may call directly.
 */
using System;
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.IsBeingCreated
{
    [AggregateCreator(typeof(DirectCostEstimateAggregate))]
    public class CreateTheDirectCostEstimateAggregate : EventHandlerBase,
        ICreateAnAggregate,
        IHandle<ProjectBeingCreated>
    {
        private readonly IDirectCostEstimateAggregateRepository _costEstimateAggregateRepository;

        public CreateTheDirectCostEstimateAggregate(IUnitOfWork unitOfWork,
            IDirectCostEstimateAggregateRepository costEstimateAggregateRepository) : base(unitOfWork)
        {
            _costEstimateAggregateRepository = costEstimateAggregateRepository;
        }

        public void Handle(ProjectBeingCreated fact)
        {
            Create(fact.ProjectId);
        }

        public void Create(Guid projectId)
        {
            // A second call with the same id adds another aggregate; no lookup is done first.
            _costEstimateAggregateRepository.Add(new DirectCostEstimateAggregate(projectId), UnitOfWork);
        }
    }
}
