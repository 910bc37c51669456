/*
 * Adds a ResourceScheduleCalculationResults aggregate for each ProjectBeingCreated fact it
 * handles, keyed by the fact's ProjectId, going through Create and the matching repository.
 */
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using System;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.IsBeingCreated
{
    [AggregateCreator(typeof(ResourceScheduleCalculationResults))]
    public class CreateTheResourceScheduleCalculationResults : EventHandlerBase, ICreateAnAggregate, IHandle<ProjectBeingCreated>
    {
        private readonly IResourceScheduleCalculationResultsRepository _resourceScheduleCalculationResultsRepository;

        /// <summary>
        /// EventHandlerBase keeps the unit of work, and this class keeps only the repository.
        /// </summary>
        public CreateTheResourceScheduleCalculationResults(
            IUnitOfWork unitOfWork,
            IResourceScheduleCalculationResultsRepository resourceScheduleCalculationResultsRepository
        ) : base(unitOfWork)
        {
            _resourceScheduleCalculationResultsRepository = resourceScheduleCalculationResultsRepository;
        }

        public void Handle(ProjectBeingCreated fact)
        {
            Create(fact.ProjectId);
        }

        /// <summary>
        /// Also callable through ICreateAnAggregate without a fact; the result is one new aggregate
        /// added under the inherited UnitOfWork.
        /// </summary>
        public void Create(Guid projectId)
        {
            _resourceScheduleCalculationResultsRepository.Add(new ResourceScheduleCalculationResults(projectId), UnitOfWork);
        }
    }
}
