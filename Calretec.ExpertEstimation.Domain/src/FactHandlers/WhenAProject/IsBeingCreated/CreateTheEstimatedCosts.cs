/*
 * Creates the EstimatedCosts aggregate for a project being created: Handle reads the fact's
 * ProjectId and calls Create. Create adds a new EstimatedCosts for that id to its repository under
 * the base class's unit of work.
 */
using System;
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Entities.EstimatedCostsAggregate;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.IsBeingCreated
{
    [AggregateCreator(typeof(EstimatedCosts))]
    public class CreateTheEstimatedCosts : EventHandlerBase,
        ICreateAnAggregate,
        IHandle<ProjectBeingCreated>
    {
        private readonly IEstimatedCostsRepository _estimatedCostsRepository;

        public CreateTheEstimatedCosts(IUnitOfWork unitOfWork, IEstimatedCostsRepository estimatedCostsRepository) : base(unitOfWork)
        {
            _estimatedCostsRepository = estimatedCostsRepository;
        }

        public void Handle(ProjectBeingCreated fact)
        {
            Create(fact.ProjectId);
        }

        public void Create(Guid projectId)
        {
            // No check for an existing EstimatedCosts is made; each call adds one.
            _estimatedCostsRepository.Add(new EstimatedCosts(projectId), UnitOfWork);
        }
    }
}
